/*
 * Builds the site links for web builds and, through subclasses, for mobile builds. SetupURL starts
 * with externalSite true and, in the web player, lets page script call SetDorvitec to change it;
 * externalSite then decides whether each link carries utm tracking parameters. Every link goes
 * through OpenURL, which can stop for a confirmation while a game is in progress. SubmitScoreURL
 * instead packs the score into a session string and either opens a submit page or calls a page
 * function.
 */
using UnityEngine;

namespace DataLinks {
  public class DataLinkURL_Web : DataLinkURLModule {
    /// <summary>
    /// True means the game runs on another site, so links add utm_source, utm_medium, utm_term,
    /// utm_content and utm_campaign; false gives plain links.
    /// </summary>
    protected bool externalSite;
    public bool askGameInterruptConfirm;
    public Sprite gameInterruptConfirmMessage;
    
    /// <summary>
    /// Holds the pending address between OpenURL and DoOpenURL, because the confirmation callback
    /// takes no arguments; a second OpenURL before the player confirms replaces it.
    /// </summary>
    protected string url;
    
    public override void SetupURL() {
      // Defaults to external. On the web player, page script is asked to report back through
      // SendMessage to this object's name, calling SetDorvitec.
      externalSite = true;
      
      // Only the web sub-platform asks the page; elsewhere nothing here moves externalSite from
      // true.
      if (GameUtility.activeSubPlatform == SubPlatformType.Web) {
        Application.ExternalEval("if (typeof isDorvitec === 'function') { document.getElementsByTagName('embed')[0].SendMessage('" + gameObject.name + "', 'SetDorvitec', isDorvitec().toString()); } else { document.getElementsByTagName('embed')[0].SendMessage('" + gameObject.name + "', 'SetDorvitec', 'false'); }");
      }
    }
    
    public void SetDorvitec (string isDorvitec) {
      // Receives the page's answer as a string; true from the page makes externalSite false.
      // Convert.ToBoolean accepts only true or false, in any letter case, and throws on any other
      // text.
      externalSite = !System.Convert.ToBoolean(isDorvitec);
    }
    
    public override void OpenURL(string url) {
      this.url = url;
      // Asks first only when askGameInterruptConfirm is set, a BaseGame exists and its status is
      // inProgress; in every other case the link opens at once. No callback is passed for
      // declining.
      if (askGameInterruptConfirm && GameStuff.BaseGame.baseGame != null && GameStuff.BaseGame.baseGame.status == GameStatus.inProgress) {
        OverlayUI.Confirmation.OpenConfirmation(gameInterruptConfirmMessage, DoOpenURL, null);
      }
      else {
        DoOpenURL();
      }
    }
    
    protected void DoOpenURL() {
      Application.OpenURL(url);
    }

    public override void OpenMoreGames() {
      // Each Open method below follows this pattern: the external form adds the tracking
      // parameters with its own utm_content value, here more_games, while the internal form keeps
      // only the page's own parameters.
      if (externalSite) {
        OpenURL("http://www.playsite.example/redirect.html?gameid=" + DataLink.url.gameID + "&page=related&utm_source=" + DataLink.url.GetUTMSource() + "&utm_medium=" + DataLink.url.utm_medium + "&utm_term=" + DataLink.url.utm_term + "&utm_content=more_games&utm_campaign=" + DataLink.url.utm_campaign);
      }
      else {
        OpenURL("http://www.playsite.example/redirect.html?gameid=" + DataLink.url.gameID + "&page=related");
      }
    }
    
    public override void OpenHighscore() {
      if (externalSite) {
        OpenURL("http://www.playsite.example/redirect.html?gameid=" + DataLink.url.gameID + "&page=highscores&utm_source=" + DataLink.url.GetUTMSource() + "&utm_medium=" + DataLink.url.utm_medium + "&utm_term=" + DataLink.url.utm_term + "&utm_content=highscores&utm_campaign=" + DataLink.url.utm_campaign);
      }
      else {
        OpenURL("http://www.playsite.example/redirect.html?gameid=" + DataLink.url.gameID + "&page=highscores");
      }
    }

    public override void OpenHomepage() {
      if (externalSite) {
        // The homepage link has no gameid, and its utm_content is logo.
        OpenURL("http://www.playsite.example/?utm_source=" + DataLink.url.GetUTMSource() + "&utm_medium=" + DataLink.url.utm_medium + "&utm_term=" + DataLink.url.utm_term + "&utm_content=logo&utm_campaign=" + DataLink.url.utm_campaign);
      }
      else {
        OpenURL("http://www.playsite.example/");
      }
    }
    
    public override void OpenCategory() {
      if (externalSite) {
        OpenURL("http://www.playsite.example/redirect.html?catid=[CAT_ID]&utm_source=" + DataLink.url.GetUTMSource() + "&utm_medium=" + DataLink.url.utm_medium + "&utm_term=" + DataLink.url.utm_term + "&utm_content=more_games&utm_campaign=" + DataLink.url.utm_campaign);
      }
      else {
        OpenURL("http://www.playsite.example/redirect.html?catid=[CAT_ID]");
      }
    }
    
    public override void OpenTags() {
      if (externalSite) {
        OpenURL("http://www.playsite.example/redirect.html?tagid=[TAG_ID]&utm_source=" + DataLink.url.GetUTMSource() + "&utm_medium=" + DataLink.url.utm_medium + "&utm_term=" + DataLink.url.utm_term + "&utm_content=more_games&utm_campaign=" + DataLink.url.utm_campaign);
      }
      else {
        OpenURL("http://www.playsite.example/redirect.html?tagid=[TAG_ID]");
      }
    }

    public override void OpenPlaystore() {
      if (externalSite) {
        // Playstore and Appstore both go through the same redirect page, chosen by the page
        // parameter.
        OpenURL("http://www.playsite.example/redirect.html?page=playstore&gameid=" + DataLink.url.gameID + "&utm_source=" + DataLink.url.GetUTMSource() + "&utm_medium=" + DataLink.url.utm_medium + "&utm_term=" + DataLink.url.utm_term + "&utm_content=playstore&utm_campaign=" + DataLink.url.utm_campaign);
      }
      else {
        OpenURL("http://www.playsite.example/redirect.html?page=playstore&gameid=" + DataLink.url.gameID);
      }
    }

    public override void OpenAppstore() {
      if (externalSite) {
        OpenURL("http://www.playsite.example/redirect.html?page=appstore&gameid=" + DataLink.url.gameID + "&utm_source=" + DataLink.url.GetUTMSource() + "&utm_medium=" + DataLink.url.utm_medium + "&utm_term=" + DataLink.url.utm_term + "&utm_content=appstore&utm_campaign=" + DataLink.url.utm_campaign);
      }
      else {
        OpenURL("http://www.playsite.example/redirect.html?page=appstore&gameid=" + DataLink.url.gameID);
      }
    }

    public override void OpenTwitter() {
      if (externalSite) {
        // The Twitter and Facebook pages carry no gameid either.
        OpenURL("http://www.playsite.example/redirect.html?page=twitter&utm_source=" + DataLink.url.GetUTMSource() + "&utm_medium=" + DataLink.url.utm_medium + "&utm_term=" + DataLink.url.utm_term + "&utm_content=twitter&utm_campaign=" + DataLink.url.utm_campaign);
      }
      else {
        OpenURL("http://www.playsite.example/redirect.html?page=twitter");
      }
    }

    public override void OpenFacebook() {
      if (externalSite) {
        OpenURL("http://www.playsite.example/redirect.html?page=facebook&utm_source=" + DataLink.url.GetUTMSource() + "&utm_medium=" + DataLink.url.utm_medium + "&utm_term=" + DataLink.url.utm_term + "&utm_content=facebook&utm_campaign=" + DataLink.url.utm_campaign);
      }
      else {
        OpenURL("http://www.playsite.example/redirect.html?page=facebook");
      }
    }
    
    public override void OpenWalkthrough() {
      if (externalSite) {
        OpenURL("http://www.playsite.example/redirect.html?page=walkthrough&gameid=" + DataLink.url.gameID + "&utm_source=" + DataLink.url.GetUTMSource() + "&utm_medium=" + DataLink.url.utm_medium + "&utm_term=" + DataLink.url.utm_term + "&utm_content=walkthrough&utm_campaign=" + DataLink.url.utm_campaign);
      }
      else {
        OpenURL("http://www.playsite.example/redirect.html?page=walkthrough&gameid=" + DataLink.url.gameID);
      }
    }

    public override void OpenDownload() {
      if (externalSite) {
        OpenURL("http://www.playsite.example/redirect.html?page=download&gameid=" + DataLink.url.gameID + "&utm_source=" + DataLink.url.GetUTMSource() + "&utm_medium=" + DataLink.url.utm_medium + "&utm_term=" + DataLink.url.utm_term + "&utm_content=download&utm_campaign=" + DataLink.url.utm_campaign);
      }
      else {
        OpenURL("http://www.playsite.example/redirect.html?page=download&gameid=" + DataLink.url.gameID);
      }
    }

    public override void OpenDisclaimer() {
      if (externalSite) {
        OpenURL("http://www.playsite.example/redirect.html?page=disclaimer&gameid=" + DataLink.url.gameID + "&utm_source=" + DataLink.url.GetUTMSource() + "&utm_medium=" + DataLink.url.utm_medium + "&utm_term=" + DataLink.url.utm_term + "&utm_content=disclaimer&utm_campaign=" + DataLink.url.utm_campaign);
      }
      else {
        OpenURL("http://www.playsite.example/redirect.html?page=disclaimer&gameid=" + DataLink.url.gameID);
      }
    }
    
    public override void SubmitScoreURL(int score) {
      int gameID = DataLink.url.gameID;
      // utm_medium is fixed to unitygame here rather than read from DataLink.url.
      string mediumTerm = "utm_medium=unitygame&utm_term=" + DataLink.url.utm_term + "&utm_content=highscore&utm_campaign=" + DataLink.url.utm_campaign;

      // Random.Range with integer bounds excludes the upper bound, so 0 to 16 always gives a valid
      // index into these 16 characters.
      string rands = "0123456789abcdef";
      
      // The session is built as 32 characters, slots 0 to 31 in order. Score characters 0 to 9 go
      // to slots 23, 2, 18, 16, 28, 26, 5, 20, 11 and 10 respectively; when the score string is
      // too short for a slot, that slot gets a random character instead. Every other slot is
      // random.
      string session = rands[Random.Range(0, 16)].ToString();
      string postURL = "http://www.playsite.example/highscores/submit.html";
      string s = score.ToString();
      session += rands[Random.Range(0, 16)];
      session += s.Length > 1 ? s[1] : rands[Random.Range(0, 16)];
      session += rands[Random.Range(0, 16)];
      session += rands[Random.Range(0, 16)];
      session += s.Length > 6 ? s[6] : rands[Random.Range(0, 16)];
      session += rands[Random.Range(0, 16)];
      session += rands[Random.Range(0, 16)];
      session += rands[Random.Range(0, 16)];
      session += rands[Random.Range(0, 16)];
      session += s.Length > 9 ? s[9] : rands[Random.Range(0, 16)];
      session += s.Length > 8 ? s[8] : rands[Random.Range(0, 16)];
      session += rands[Random.Range(0, 16)];
      session += rands[Random.Range(0, 16)];
      session += rands[Random.Range(0, 16)];
      session += rands[Random.Range(0, 16)];
      session += s.Length > 3 ? s[3] : rands[Random.Range(0, 16)];
      session += rands[Random.Range(0, 16)];
      session += s.Length > 2 ? s[2] : rands[Random.Range(0, 16)];
      session += rands[Random.Range(0, 16)];
      session += s.Length > 7 ? s[7] : rands[Random.Range(0, 16)];
      session += rands[Random.Range(0, 16)];
      session += rands[Random.Range(0, 16)];
      // The first character is placed with no length check, since score.ToString() is never empty;
      // for a negative score it is the minus sign. Example: score 42 puts 4 at slot 23 and 2 at
      // slot 2, and the other 30 slots are random.
      session += s[0];
      session += rands[Random.Range(0, 16)];
      session += rands[Random.Range(0, 16)];
      session += s.Length > 5 ? s[5] : rands[Random.Range(0, 16)];
      session += rands[Random.Range(0, 16)];
      session += s.Length > 4 ? s[4] : rands[Random.Range(0, 16)];
      session += rands[Random.Range(0, 16)];
      session += rands[Random.Range(0, 16)];
      session += rands[Random.Range(0, 16)];

      // External builds open the submit page with length, score, session, game ID and tracking
      // parameters; for 12345 the length is 5. This path skips the OpenURL confirmation.
      if (externalSite) {
        Application.OpenURL(postURL + "?length=" + score.ToString().Length + "&score=" + score + "&session=" + session + "&gameid=" + gameID + "&" + mediumTerm + "&utm_source=" + DataLink.url.GetUTMSource());
      } else {
        // Internal builds call the page function gcom with the game ID, session and score instead
        // of leaving the page.
        Application.ExternalCall("gcom", gameID, session, score);
      }
    }
  }
}

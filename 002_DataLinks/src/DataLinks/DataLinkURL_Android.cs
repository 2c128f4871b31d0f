/*
 * Android links: inherits the web module's page links and confirmation step, but sends More Games
 * to a store search and sends Twitter and Facebook straight to the configured URLs with utm
 * tracking parameters.
 */
using UnityEngine;

namespace DataLinks {
  public class DataLinkURL_Android : DataLinkURL_Web {
    public override void OpenMoreGames () {
      OpenURL("market://search?q=pub:Sample+Publisher");
    }
    
    public override void OpenTwitter () {
      // twitterURL should have no query string of its own, since the parameters are appended after
      // a question mark.
      OpenURL(DataLink.url.twitterURL + "?utm_source=" + DataLink.url.GetUTMSource() + "&utm_medium=" + DataLink.url.utm_medium + "&utm_term=" + DataLink.url.utm_term + "&utm_content=twitter&utm_campaign=" + DataLink.url.utm_campaign);
    }
    
    public override void OpenFacebook () {
      OpenURL(DataLink.url.facebookURL + "?utm_source=" + DataLink.url.GetUTMSource() + "&utm_medium=" + DataLink.url.utm_medium + "&utm_term=" + DataLink.url.utm_term + "&utm_content=facebook&utm_campaign=" + DataLink.url.utm_campaign);
    }
  }
}

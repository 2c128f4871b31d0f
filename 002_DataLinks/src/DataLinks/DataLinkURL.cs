/*
 * Central link opener: SetupURL picks a platform URL module, and each Open method logs an
 * analytics design event named URL:<kind> before handing off to that module, which builds and
 * opens the real address. The modules read the public utm fields, gameID and social URLs back
 * through DataLink.url when they build query strings. activeModule is called without null checks,
 * so SetupURL must have run and found a module before any other call.
 */
using UnityEngine;

namespace DataLinks {
	public class DataLinkURL : MonoBehaviour {
    [SerializeField]protected DataLinkURLModule webModule;
    [SerializeField]protected DataLinkURLModule androidModule;
    [SerializeField]protected DataLinkURLModule iOSModule;

	  public int gameID;
    /// <summary>
    /// Default values for the utm_medium and utm_campaign query parameters; most module links
    /// append them as they stand.
    /// </summary>
    public string utm_medium = "unitygame";
    public string utm_campaign = "sponsored_games";
    public string utm_term;
    public string twitterURL;
    public string facebookURL;

    public enum URLType {
      MoreGames,
      Highscore,
      Homepage,
      Playstore,
      Appstore,
      Twitter,
      Facebook,
      Category,
      Tags,
      Walkthrough,
      Download,
      Disclaimer
    }
    
    protected DataLinkURLModule activeModule;
    
    /// <summary>
    /// Also runs the module's own SetupURL, which in the web module decides between the external
    /// and internal link forms.
    /// </summary>
    public void SetupURL() {
      activeModule = DataLink.GetPlatformModule<DataLinkURLModule>(webModule, androidModule, iOSModule);
      activeModule.SetupURL();
    }
    
    /// <summary>
    /// Picks the utm_source value: the OS and device model joined by an underscore on mobile, the
    /// page address in the web player, and otherwise Unsupported plus the platform name (for
    /// example UnsupportedWindowsPlayer), each escaped for use in a query string.
    /// </summary>
    public string GetUTMSource() {
      if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.BlackBerryPlayer) {
        return WWW.EscapeURL(SystemInfo.operatingSystem + "_" + SystemInfo.deviceModel);
      } else if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer) {
        return WWW.EscapeURL(Application.absoluteURL);
      }
      return WWW.EscapeURL("Unsupported" + Application.platform.ToString());
    }

    /// <summary>
    /// Only this method logs URL:Custom; the module's own Open methods call the module's OpenURL
    /// directly, so they never add this event.
    /// </summary>
    public void OpenURL (string url) {
      DataLink.analytics.DesignEvent("URL:Custom");
      activeModule.OpenURL(url);
    }
    
    public void OpenURL(URLType type) {
      // Maps each URLType to its Open method; a value outside the enum matches no case and opens
      // nothing.
      switch (type) {
        case URLType.MoreGames:
          OpenMoreGames();
          break;
        case URLType.Highscore:
          OpenHighscore();
          break;
        case URLType.Homepage:
          OpenHomepage();
          break;
        case URLType.Playstore:
          OpenPlaystore();
          break;
        case URLType.Appstore:
          OpenAppstore();
          break;
        case URLType.Twitter:
          OpenTwitter();
          break;
        case URLType.Facebook:
          OpenFacebook();
          break;
        case URLType.Category:
          OpenCategory();
          break;
        case URLType.Tags:
          OpenTags();
          break;
        case URLType.Walkthrough:
          OpenWalkthrough();
          break;
        case URLType.Download:
          OpenDownload();
          break;
        case URLType.Disclaimer:
          OpenDisclaimer();
          break;
      }
    }
    
    public void OpenMoreGames() {
      DataLink.analytics.DesignEvent("URL:MoreGames");
    
      activeModule.OpenMoreGames();
    }
    
    public void OpenHighscore() {
      DataLink.analytics.DesignEvent("URL:Highscore");
    
      activeModule.OpenHighscore();
    }
    
    public void OpenHomepage() {
      DataLink.analytics.DesignEvent("URL:Homepage");
    
      activeModule.OpenHomepage();
    }
    
    public void OpenPlaystore() {
      DataLink.analytics.DesignEvent("URL:Playstore");
    
      activeModule.OpenPlaystore();
    }
    
    public void OpenAppstore() {
      DataLink.analytics.DesignEvent("URL:Appstore");
    
      activeModule.OpenAppstore();
    }

    public void OpenTwitter() {
      DataLink.analytics.DesignEvent("URL:Twitter");
    
      activeModule.OpenTwitter();
    }

    public void OpenFacebook() {
      DataLink.analytics.DesignEvent("URL:Facebook");
    
      activeModule.OpenFacebook();
    }
    
    public void OpenCategory() {
      DataLink.analytics.DesignEvent("URL:Category");
    
      activeModule.OpenCategory();
    }

    public void OpenTags() {
      DataLink.analytics.DesignEvent("URL:Tags");
    
      activeModule.OpenTags();
    }

    public void OpenWalkthrough() {
      DataLink.analytics.DesignEvent("URL:Walkthrough");
    
      activeModule.OpenWalkthrough();
    }

    public void OpenDownload() {
      DataLink.analytics.DesignEvent("URL:Download");
    
      activeModule.OpenDownload();
    }

    public void OpenDisclaimer() {
      DataLink.analytics.DesignEvent("URL:Disclaimer");
    
      activeModule.OpenDisclaimer();
    }
    
    /// <summary>
    /// Unlike the Open methods, score submission sends no analytics event from here.
    /// </summary>
    public void SubmitScoreURL(int score) {
      activeModule.SubmitScoreURL(score);
    }
	}
}

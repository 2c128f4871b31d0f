/*
 * iOS links: inherits the web module's page links and confirmation step, but sends More Games to a
 * fixed store page and sends Twitter and Facebook to the configured URLs with utm parameters
 * added.
 */
using UnityEngine;

namespace DataLinks {
  public class DataLinkURL_iOS : DataLinkURL_Web {
    public override void OpenMoreGames() {
      OpenURL("http://appstore.com/sample-publisher");
    }
    
    public override void OpenTwitter () {
      OpenURL(DataLink.url.twitterURL + "?utm_source=" + DataLink.url.GetUTMSource() + "&utm_medium=" + DataLink.url.utm_medium + "&utm_term=" + DataLink.url.utm_term + "&utm_content=twitter&utm_campaign=" + DataLink.url.utm_campaign);
    }
    
    public override void OpenFacebook () {
      OpenURL(DataLink.url.facebookURL + "?utm_source=" + DataLink.url.GetUTMSource() + "&utm_medium=" + DataLink.url.utm_medium + "&utm_term=" + DataLink.url.utm_term + "&utm_content=facebook&utm_campaign=" + DataLink.url.utm_campaign);
    }

  }
}

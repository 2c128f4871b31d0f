/*
 * On release, opens the link for the configured URLType through DataLink.url.
 */
using UnityEngine;

namespace DataLinks {
  public class Button2DR_URL : Button2DR_InternetAccess {
    public DataLinkURL.URLType type;

    public override void OnLeftClickUp () {
      DataLink.url.OpenURL(type);
    }
  }
}

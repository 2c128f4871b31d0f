/*
 * Front for persistence: SetupPersistence picks the platform module from the three serialized
 * ones, and connection changes are forwarded only once a module was picked.
 */
using UnityEngine;

namespace DataLinks {
  public class DataLinkPersistence : MonoBehaviour {
    [SerializeField]protected DataLinkPModule webModule;
    [SerializeField]protected DataLinkPModule androidModule;
    [SerializeField]protected DataLinkPModule iOSModule;

    protected DataLinkPModule activeModule;
    
    /// <summary>
    /// Until this runs, InternetConnectionChange does nothing.
    /// </summary>
    public void SetupPersistence() {
      activeModule = DataLink.GetPlatformModule<DataLinkPModule>(webModule, androidModule, iOSModule);
    }
    
    public void InternetConnectionChange(bool internetAvailable) {
      if (activeModule != null) {
        activeModule.InternetConnectionChange(internetAvailable);
      }
    }
  }
}

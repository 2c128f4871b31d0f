/*
 * Base for all platform modules; the default InitializeDataLink calls onDone at once, so a module
 * with no setup work does not hold up initialization.
 */
using UnityEngine;

namespace DataLinks {
  public abstract class DataLinkModule : MonoBehaviour {
    
    public virtual void SetupDataLink() {
    }
    
    public virtual void InitializeDataLink(BaseDelegate onDone) {
      if (onDone != null) {
        onDone();
      }
    }
    
    public virtual void InternetConnectionChange(bool internetAvailable) {
    }
    
  }
}

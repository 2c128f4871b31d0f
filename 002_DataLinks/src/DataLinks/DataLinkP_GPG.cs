using UnityEngine;

namespace DataLinks {
  /// <summary>
  /// Empty component with no behaviour.
  /// </summary>
  public class DataLinkP_GPG : MonoBehaviour {
    // Use this for initialization
    void Start () {
    }
    
    // Update is called once per frame
    void Update () {
    }
  }
}

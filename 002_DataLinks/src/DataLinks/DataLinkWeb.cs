using UnityEngine;

namespace DataLinks {
  /// <summary>
  /// Empty component with no behaviour.
  /// </summary>
  public class DataLinkWeb : MonoBehaviour {
    // Use this for initialization
    void Start () {
    }
    
    // Update is called once per frame
    void Update () {
    }
  }
}

using UnityEngine;

namespace DataLinks {
  /// <summary>
  /// Hub of the platform services. The modules sit on this object's GameObject and are reached
  /// through the static members, which look the hub up in the scene when first used.
  /// </summary>
  public class DataLink : MonoBehaviour {
    protected static DataLink _dataLink;
    
    protected static DataLink dataLink {
      get {
        if (_dataLink == null) {
          _dataLink = FindObjectOfType<DataLink>();
        }
        
        return _dataLink;
      }
    }
    
    public static DataLinkAds ads {
      get { return dataLink.GetComponent<DataLinkAds>(); }
    }
    
    public static DataLinkAnalytics analytics {
      get { return dataLink.GetComponent<DataLinkAnalytics>(); }
    }
    
    public static DataLinkAchievements achievements {
      get { return dataLink.GetComponent<DataLinkAchievements>(); }
    }
    
    public static DataLinkLeaderboards leaderboards {
      get { return dataLink.GetComponent<DataLinkLeaderboards>(); }
    }
    
    public static DataLinkURL url {
      get { return dataLink.GetComponent<DataLinkURL>(); }
    }
    
    /// <summary>
    /// Zero until something asks for initialization, and zero when there is no DataLink.
    /// </summary>
    public static int initAttempts {
      get { return dataLink != null ? dataLink.attempts : 0; }
    }
    
    /// <summary>
    /// False when there is no DataLink.
    /// </summary>
    public static bool internetActive {
      get { return dataLink != null && dataLink.connected; }
    }
    
    protected int attempts;
    protected bool connected;
    protected BoolDelegate onInternetChange;
    
    void Awake () {
      connected = Application.internetReachability != NetworkReachability.NotReachable;
    }
    
    // Update is called once per frame
    void Update () {
      bool reachable = Application.internetReachability != NetworkReachability.NotReachable;
      if (reachable != connected) {
        connected = reachable;
        
        if (onInternetChange != null) {
          onInternetChange(connected);
        }
        GetComponent<DataLinkLeaderboards>().InternetConnectionChange(connected);
        GetComponent<DataLinkPersistence>().InternetConnectionChange(connected);
      }
    }
    
    /// <summary>
    /// Only the first call sets the modules up for the platform. Without a DataLink there is
    /// nothing to set up.
    /// </summary>
    public static void Initialize(BaseDelegate onDone) {
      if (dataLink != null) {
        dataLink.attempts++;
        if (dataLink.attempts == 1) {
          leaderboards.SetupLeaderBoards();
          url.SetupURL();
          dataLink.GetComponent<DataLinkPersistence>().SetupPersistence();
        }
      }
      
      if (onDone != null) {
        onDone();
      }
    }
    
    /// <summary>
    /// The callback is told the current state at once. False when there is no DataLink to
    /// register with.
    /// </summary>
    public static bool SubscribeToInternetConnection(BoolDelegate callback) {
      if (dataLink == null) {
        return false;
      }
      
      dataLink.onInternetChange += callback;
      callback(dataLink.connected);
      return true;
    }
    
    public static void UnsubscribeToInternetConnection(BoolDelegate callback) {
      if (dataLink != null) {
        dataLink.onInternetChange -= callback;
      }
    }
    
    /// <summary>
    /// PC and Web take the web module, as does any other sub-platform.
    /// </summary>
    public static T GetPlatformModule<T>(T webModule, T androidModule, T iOSModule) where T : DataLinkModule {
      switch (GameUtility.activeSubPlatform) {
        case SubPlatformType.Android:
          return androidModule;
        case SubPlatformType.iOS:
          return iOSModule;
      }
      
      return webModule;
    }
  }
}

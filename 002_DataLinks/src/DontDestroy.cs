using UnityEngine;

/* ------ DontDestroy ------
 * 
 * A gameobject flagged with this component, using the default settings, will stay persistant
 * Until you remove the DontDestroy flag off it's wings. 
 * 
 * 
 * <list type="Bullet">
 * <item> Destroys itself if two objects with the exact same name enter </item>
 * </list>
 * 
 */
public class DontDestroy : MonoBehaviour 
{
    // Use this for initialization
	void Awake () 
    {
        string s = gameObject.name;
        // The name is swapped out first so GameObject.Find cannot match this object. If another
        // object with the original name exists, this one is destroyed; otherwise the name is
        // restored and the object persists across scene loads.
        gameObject.name = "temp";
        if (GameObject.Find(s))
        {
            Destroy(this.gameObject);
        }
        else
        {
            DontDestroyOnLoad(this.gameObject);
            gameObject.name = s;
        }  
	}
}

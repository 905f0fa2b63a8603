/// <summary>
/// Routes game requests for an ad and offer-wall service to Java methods on the current Android
/// activity, using Unity's JNI wrappers. Every public method follows the same pattern: open the
/// com.unity3d.player.UnityPlayer class, read its static currentActivity field, call one named
/// method on that activity with any arguments boxed into an object array, then dispose both
/// wrappers. No state is kept on the C# side, so each call fetches the activity again, and any
/// state or required call order lives in the Java activity. The class derives from MonoBehaviour
/// but defines only static members, so callers use it without an instance. It also declares native
/// entry points bound through "__Internal".
/// </summary>
public class DianJinPlatform : UnityEngine.MonoBehaviour {
    /// <summary>
    /// "__Internal" makes the runtime look for these entry points among symbols linked into the
    /// player executable itself, not in a separately loaded library. Each EntryPoint string must
    /// match the exported native name exactly.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "_setAppIdAndKey")]
    private static extern void _setAppIdAndKey(int _appId, string _appKey);
    
    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "_setOfferViewColor")]
    private static extern void _setOfferViewColor(int colorType);
    
    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "_setBanner")]
    private static extern void _setBanner(float _position);
    
    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "_showBanner")]
    private static extern void _showBanner();
    
    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "_hideBanner")]
    private static extern void _hideBanner();
    
    /// <summary>
    /// Takes the amount as a float, the same type that Consume passes to the Java side.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "_consume")]
    private static extern void _consume(float _amount);
    
    /// <summary>
    /// Passes appId as a Java int and appKey as a Java String to the activity method "initialize".
    /// The Java method must therefore take (int, String) for the call to resolve. The C# name and
    /// the Java name differ.
    /// </summary>
    public static void SetAppIdAndKey(int appId, string appKey) {
        // The using blocks dispose both wrappers on exit, which releases their JNI references even
        // if Call throws. Every method below repeats this nesting.
        using (UnityEngine.AndroidJavaClass javaUnityPlayer = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            // currentActivity is read on every call instead of being stored, so the call always
            // reaches whichever activity the Unity player holds at that moment.
            using (UnityEngine.AndroidJavaObject currentActivity = javaUnityPlayer.GetStatic<UnityEngine.AndroidJavaObject>("currentActivity")) {
                currentActivity.Call("initialize", new object[] {appId, appKey});
            }
        }
    }
    
    /// <summary>
    /// Forwards the int unchanged to "setBannerBackgroundColor", a Java method whose name does not
    /// match this one.
    /// </summary>
    public static void setOfferViewColor(int colorType) {
        using (UnityEngine.AndroidJavaClass javaUnityPlayer = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (UnityEngine.AndroidJavaObject currentActivity = javaUnityPlayer.GetStatic<UnityEngine.AndroidJavaObject>("currentActivity")) {
                currentActivity.Call("setBannerBackgroundColor", new object[] {colorType});
            }
        }
    }
    
    /// <summary>
    /// Calls "showOfferWallState" with no arguments. No event handler is registered on the C# side
    /// here.
    /// </summary>
    public static void setOfferWallEvent() {
        using (UnityEngine.AndroidJavaClass javaUnityPlayer = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (UnityEngine.AndroidJavaObject currentActivity = javaUnityPlayer.GetStatic<UnityEngine.AndroidJavaObject>("currentActivity")) {
                currentActivity.Call("showOfferWallState");
            }
        }
    }
    
    /// <summary>
    /// The Java method invoked is "openOfferWall".
    /// </summary>
    public static void ShowOfferWall() {
        using (UnityEngine.AndroidJavaClass javaUnityPlayer = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (UnityEngine.AndroidJavaObject currentActivity = javaUnityPlayer.GetStatic<UnityEngine.AndroidJavaObject>("currentActivity")) {
                currentActivity.Call("openOfferWall");
            }
        }
    }
    
    /// <summary>
    /// For showcha, showwall, startgame, moregame, goc1, goc2 and exitgame, the C# name and the
    /// Java method name are the same string. None of them passes arguments, so each one only
    /// triggers a no-argument method on the activity.
    /// </summary>
    public static void showcha() {
        using (UnityEngine.AndroidJavaClass javaUnityPlayer = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (UnityEngine.AndroidJavaObject currentActivity = javaUnityPlayer.GetStatic<UnityEngine.AndroidJavaObject>("currentActivity")) {
                currentActivity.Call("showcha");
            }
        }
    }
    
    public static void showwall() {
        using (UnityEngine.AndroidJavaClass javaUnityPlayer = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (UnityEngine.AndroidJavaObject currentActivity = javaUnityPlayer.GetStatic<UnityEngine.AndroidJavaObject>("currentActivity")) {
                currentActivity.Call("showwall");
            }
        }
    }
    
    public static void startgame() {
        using (UnityEngine.AndroidJavaClass javaUnityPlayer = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (UnityEngine.AndroidJavaObject currentActivity = javaUnityPlayer.GetStatic<UnityEngine.AndroidJavaObject>("currentActivity")) {
                currentActivity.Call("startgame");
            }
        }
    }
    
    public static void moregame() {
        using (UnityEngine.AndroidJavaClass javaUnityPlayer = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (UnityEngine.AndroidJavaObject currentActivity = javaUnityPlayer.GetStatic<UnityEngine.AndroidJavaObject>("currentActivity")) {
                currentActivity.Call("moregame");
            }
        }
    }
    
    public static void goc1() {
        using (UnityEngine.AndroidJavaClass javaUnityPlayer = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (UnityEngine.AndroidJavaObject currentActivity = javaUnityPlayer.GetStatic<UnityEngine.AndroidJavaObject>("currentActivity")) {
                currentActivity.Call("goc1");
            }
        }
    }
    
    public static void goc2() {
        using (UnityEngine.AndroidJavaClass javaUnityPlayer = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (UnityEngine.AndroidJavaObject currentActivity = javaUnityPlayer.GetStatic<UnityEngine.AndroidJavaObject>("currentActivity")) {
                currentActivity.Call("goc2");
            }
        }
    }
    
    public static void exitgame() {
        using (UnityEngine.AndroidJavaClass javaUnityPlayer = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (UnityEngine.AndroidJavaObject currentActivity = javaUnityPlayer.GetStatic<UnityEngine.AndroidJavaObject>("currentActivity")) {
                currentActivity.Call("exitgame");
            }
        }
    }
    
    /// <summary>
    /// The float is boxed as System.Single, which maps to a Java float. The Java method
    /// "setbannerPosition" (lowercase b) must therefore take a float parameter, because a double or
    /// int parameter would not match.
    /// </summary>
    public static void SetBannerPostion(float position) {
        using (UnityEngine.AndroidJavaClass javaUnityPlayer = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (UnityEngine.AndroidJavaObject currentActivity = javaUnityPlayer.GetStatic<UnityEngine.AndroidJavaObject>("currentActivity")) {
                currentActivity.Call("setbannerPosition", new object[] {position});
            }
        }
    }
    
    /// <summary>
    /// This class keeps no record of whether the banner is shown, so ShowBanner and HideBanner can
    /// be called in any order or repeated.
    /// </summary>
    public static void ShowBanner() {
        using (UnityEngine.AndroidJavaClass javaUnityPlayer = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (UnityEngine.AndroidJavaObject currentActivity = javaUnityPlayer.GetStatic<UnityEngine.AndroidJavaObject>("currentActivity")) {
                currentActivity.Call("showBanner");
            }
        }
    }
    
    public static void HideBanner() {
        using (UnityEngine.AndroidJavaClass javaUnityPlayer = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (UnityEngine.AndroidJavaObject currentActivity = javaUnityPlayer.GetStatic<UnityEngine.AndroidJavaObject>("currentActivity")) {
                currentActivity.Call("hideBanner");
            }
        }
    }
    
    /// <summary>
    /// Uses the void Call overload, so this method returns nothing to the caller. Any balance value
    /// has to reach the game some other way.
    /// </summary>
    public static void GetBalance() {
        using (UnityEngine.AndroidJavaClass javaUnityPlayer = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (UnityEngine.AndroidJavaObject currentActivity = javaUnityPlayer.GetStatic<UnityEngine.AndroidJavaObject>("currentActivity")) {
                currentActivity.Call("getBalance");
            }
        }
    }
    
    /// <summary>
    /// The amount arrives on the Java side as a float, so precision is already limited on the
    /// caller's side. For example, an int of 16777217 converted to float becomes 16777216.
    /// </summary>
    public static void Consume(float amount) {
        using (UnityEngine.AndroidJavaClass javaUnityPlayer = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (UnityEngine.AndroidJavaObject currentActivity = javaUnityPlayer.GetStatic<UnityEngine.AndroidJavaObject>("currentActivity")) {
                currentActivity.Call("consume", new object[] {amount});
            }
        }
    }
    
    /// <summary>
    /// Calls the Java method "sendActiveMessage", whose name does not match this method's.
    /// </summary>
    public static void setAppActivate() {
        using (UnityEngine.AndroidJavaClass javaUnityPlayer = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (UnityEngine.AndroidJavaObject currentActivity = javaUnityPlayer.GetStatic<UnityEngine.AndroidJavaObject>("currentActivity")) {
                currentActivity.Call("sendActiveMessage");
            }
        }
    }
    
    /// <summary>
    /// Calls "destroy" on the activity. Nothing in this class stops the other methods from being
    /// called afterwards.
    /// </summary>
    public static void DianJinDestroy() {
        using (UnityEngine.AndroidJavaClass javaUnityPlayer = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (UnityEngine.AndroidJavaObject currentActivity = javaUnityPlayer.GetStatic<UnityEngine.AndroidJavaObject>("currentActivity")) {
                currentActivity.Call("destroy");
            }
        }
    }
}

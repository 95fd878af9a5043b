// Stand-in for the mobile services plug-in (Facebook): logs in only when ServicesStandIn.facebookSignedIn; the user's data comes back on the next frame, a blank profile image at once.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SPFacebook : SA_Singleton<SPFacebook>
{
    public static Action<FB_LoginResult> OnAuthCompleteAction;
    public static Action<FB_Result> OnUserDataRequestCompleteAction;

    public bool IsLoggedIn;
    public FB_UserInfo userInfo;

    public void Init()
    {
    }

    public void Login()
    {
        IsLoggedIn = ServicesStandIn.facebookSignedIn;
        // In this stub the result comes back inside Login; the plug-in answers only after the
        // Facebook login flow ends.
        if (OnAuthCompleteAction != null) OnAuthCompleteAction(new FB_LoginResult { Error = IsLoggedIn ? null : "Login cancelled" });
    }

    public void Logout()
    {
        IsLoggedIn = false;
        userInfo = null;
    }

    public void LoadUserData()
    {
        FB_Result result = new FB_Result { Error = IsLoggedIn ? null : "Not logged in" };
        if (IsLoggedIn) userInfo = new FB_UserInfo { Id = "1", Name = "Facebook User" };
        StandInLater.Add(() => { if (OnUserDataRequestCompleteAction != null) OnUserDataRequestCompleteAction(result); });
    }
}

public class FB_Result
{
    public string Error;
}

public class FB_LoginResult : FB_Result
{
}

public enum FB_ProfileImageSize { square, small, normal, large }

public class FB_UserInfo
{
    public string Id;
    public string Name;
    public Action<FB_UserInfo> OnProfileImageLoaded;

    Dictionary<FB_ProfileImageSize, Texture2D> images = new Dictionary<FB_ProfileImageSize, Texture2D>();

    public void LoadProfileImage(FB_ProfileImageSize size)
    {
        images[size] = new Texture2D(128, 128);
        if (OnProfileImageLoaded != null) OnProfileImageLoaded(this);
    }

    public Texture2D GetProfileImage(FB_ProfileImageSize size)
    {
        Texture2D tex;
        return images.TryGetValue(size, out tex) ? tex : null;
    }
}

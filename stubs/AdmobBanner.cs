// Stand-in for the AdMob banner plug-in (an ad service, not rebuilt here): it only logs.
using UnityEngine;

public class AdmobBanner : MonoBehaviour
{
    public void hideBanner()
    {
        Debug.Log("AdmobBanner: banner hidden");
    }
}

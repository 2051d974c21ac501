using UnityEngine;

/// <summary>
/// The promotion banner; TelraVexAdvertisementPlugin sets proceedingCheck once every sprite is in
/// its slot.
/// </summary>
public class TelraVexAdvertisementBanner : MonoBehaviour
{
    public static bool proceedingCheck = false;
}//END OF TELRAVEX_ADVERTISEMENT_BANNER

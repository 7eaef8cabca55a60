/*
 * Tracks two special purchases, ads removal and the full version, in static flags backed by
 * PlayerPrefs keys named after the SpecialIapType values. The public getters load the flags once
 * from PlayerPrefs and from the store's purchase list. SetIap marks a purchase and saves it.
 */
using UnityEngine;

using Store;
using Renvefen;

public class SpecialIapHandler
{
    public static bool adsDisabled
    {
        get
        {
            Init();

            return adsDisabledInternal;
        }
    }


    public static bool fullVersionActive
    {
        get
        {
            Init();

            return fullVersionInternal;
        }
    }




    /// <summary>
    /// Only sets flags and never clears them; ids matching neither type are ignored. SetIap skips
    /// Init, but it writes the PlayerPrefs key, so a later Init still reads the flag as set.
    /// </summary>
    public static void SetIap( string _id )
    {
		if ( !adsDisabledInternal )
			if ( SpecialIapType.adsFree.ToString().Equals( _id ) ) { adsDisabledInternal = true; PlayerPrefs.SetInt( SpecialIapType.adsFree.ToString(), 1 ); }
		if ( !fullVersionInternal )
			if ( SpecialIapType.fullVersionUpgrade.ToString().Equals( _id ) ) { fullVersionInternal = true; PlayerPrefs.SetInt( SpecialIapType.fullVersionUpgrade.ToString(), 1 ); }
	}





    /// <summary>
    /// Reads the flags without calling Init, so until one of the getters has run it can report
    /// false for a purchase that is stored.
    /// </summary>
    public static bool GetIapPurchasedState( string _id ) {
		if ( SpecialIapType.adsFree.ToString().Equals( _id ) ) return adsDisabledInternal;
		if ( SpecialIapType.fullVersionUpgrade.ToString().Equals( _id ) ) return fullVersionInternal;
		else return false;
	}


    static void Init()
    {
        if (initialized) return;


        // Only the presence of the key is tested, not its value.
        adsDisabledInternal = PlayerPrefs.HasKey(SpecialIapType.adsFree.ToString());


        // Owning either full upgrade product also removes ads, and that is recorded in
        // PlayerPrefs.
        if (!adsDisabledInternal)
        {
            System.Collections.Generic.List<string> purchased = IngameStore.GetPurchasedIAPs();

            if (purchased.Contains("iapFullUpgrade2") || purchased.Contains("iapFullUpgrade"))
            {
                PlayerPrefs.SetInt(SpecialIapType.adsFree.ToString(), 1);
                adsDisabledInternal = true;
            }
        }

		fullVersionInternal = PlayerPrefs.HasKey(SpecialIapType.fullVersionUpgrade.ToString());


		initialized = true;
    }


    static bool adsDisabledInternal = false;


    static bool fullVersionInternal = false;


    /// <summary>
    /// Set at the end of Init, so later getter calls skip the reload.
    /// </summary>
    static bool initialized = false;
}

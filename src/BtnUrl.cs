/*
 * Opens external pages from UI buttons, choosing each address by the application's company name.
 * Start builds companyName once by lower-casing Application.companyName, trimming it and removing
 * spaces, and both open methods switch on that key, so they rely on Start having run first.
 * OpenPolicy prefers the address returned by GBNHZinit.GetUrlPolicy and falls back to a
 * per-company table only when that result is shorter than 10 characters. OpenGameURL opens either
 * this app's own store listing or, when isMoreGames is set, a page listing the publisher's apps.
 */
using UnityEngine;
public class BtnUrl : MonoBehaviour
{    
    /// <summary>
    /// Selects OpenGameURL's table: false opens this app's own listing, true opens the publisher's
    /// list of apps.
    /// </summary>
    public bool isMoreGames;
    /// <summary>
    /// Start replaces any value given in the inspector; a press before Start would use the
    /// inspector value instead.
    /// </summary>
    public string companyName;
    public void Start()
    {
        // Trim removes whitespace of any kind at the ends, but Replace removes only inner space
        // characters, so " My Studio " becomes "mystudio" while a tab inside the name would keep
        // it from matching any case.
        companyName = Application.companyName.ToLower().Trim().Replace (" ", string.Empty);
    }
    public void OpenPolicy()
    {
        string url = GBNHZinit.GetUrlPolicy();
        
        // The if covers the whole switch: an address of 10 or more characters opens as is, and a
        // shorter one is replaced only when the key matches a case; otherwise it reaches OpenURL
        // unchanged.
        if (url.Length < 10)
        switch (companyName)
        {
            case "dorsatix": 
                url = "https://publisher01.example/privacy-policy";
                break;
            case "sydavel": 
                url = "http://publisher02.example/privacy-policy";
                break;
            case "fenvivo": 
                url = "https://publisher03.example/privacy-policy";
                break;
            case "zendevex":  
                url = "https://publisher04.example/privacy-policy";
                break;
            case "valdatix":  
                url = "https://publisher05.example/privacy-policy";
                break;
            case "briberio": 
                url = "https://publisher06.example/privacy-policy";
                break;
            case "galravo": 
                url = "http://publisher07.example/privacy-policy";
                break;
            case "quasato":
                url = "https://publisher08.example/privacy-policy";
                break;
            case "talnedex":
                url = "http://publisher09.example/privacy-policy";
                break;
            case "evvenor":
                url = "https://publisher10.example/privacy-policy";
                break;
            case "lanridor":
                url = "http://publisher11.example/privacy-policy";
                break;
            case "calrolor":   
                url = "https://publisher12.example/privacy-policy";
                break;
            case "dralevan":   
                url = "https://publisher13.example/privacy-policy";
                break;
            case "melvevan":   
                url = "https://publisher14.example/privacy-policy";
                break;
            case "melleto":  
                url = "https://publisher15.example/privacy-policy";
                break;
            case "talnelor":   
                url = "http://publisher16.example/privacy-policy";
                break;
            case "galnonor":
                url = "https://publisher17.example/privacy-policy";
                break;
            case "lannovex":  
                url = "https://publisher18.example/privacy-policy";
                break;
            case "fensazo":    
                url = "http://publisher19.example/privacy-policy";
                break;
            case "branonex":
                url = "https://publisher20.example/privacy-policy";
                break;
            case "zenvidex":
                url = "http://publisher21.example/privacy-policy";
                break;
            case "torsavia":   
                url = "https://publisher22.example/privacy-policy";
                break;
            case "norrotec":   
                url = "https://publisher23.example/privacy-policy";
                break;
            case "dalbevex":   
                url = "http://publisher24.example/privacy-policy";
                break;
            case "valreza":   
                url = "https://publisher25.example/privacy-policy";
                break;
            case "calmevex":   
                url = "https://publisher26.example/privacy-policy";
                break;
            case "obbeza":   
                url = "http://publisher27.example/privacy-policy";
                break;
            case "ixsaro":   
                url = "https://publisher28.example/privacy-policy";
                break;
            case "torrovik":  
                url = "https://publisher29.example/privacy-policy";
                break;
            case "branotor":
                url = "https://publisher30.example/privacy-policy";
                break;
        }
        // Application.OpenURL passes the address to the platform, which chooses the browser or app
        // that opens it.
        Application.OpenURL(url);
    }
    
    /// <summary>
    /// url starts empty and each branch overwrites it before the single OpenURL call at the end.
    /// </summary>
    public void OpenGameURL()
    {
        string url = string.Empty;
        if (isMoreGames == false)
        {
            switch (companyName)
            {
                case "valnonix":
                    // Application.bundleIdentifier supplies the package id, so the link names
                    // whichever app build is running.
                    url = "http://www.amazon.com/gp/mas/dl/android?p=" + Application.bundleIdentifier; 
                    break;
                default:
                    url = "market://details?id=" + Application.bundleIdentifier; 
                    break;
            }
        }
        else
        {
            // This table has no default, so an unmatched key keeps url empty. Its keys differ from
            // the policy table: it adds the Amazon key and lacks one of the policy keys.
            switch (companyName)
            {
                case "valnonix":
                    // The Amazon case runs a store search filtered by publisher brand rather than
                    // opening a fixed developer page.
                    url = "http://www.amazon.com/s/ref=bl_sr_mobile-apps?_encoding=UTF8&field-brandtextbin=Publisher00&node=2350149011";
                    break;
                case "dorsatix":  
                    // Most entries follow this one form and differ only in the id after
                    // developer?id=.
                    url = "https://play.google.com/store/apps/developer?id=Publisher01";
                    break;
                case "sydavel": 
                    url = "https://play.google.com/store/apps/developer?id=Publisher02";
                    break;
                case "fenvivo":   
                    url = "https://play.google.com/store/apps/developer?id=Publisher03";
                    break;
                case "zendevex": 
                    url = "https://play.google.com/store/apps/developer?id=Publisher04";
                    break;
                case "valdatix":   
                    url = "https://play.google.com/store/apps/developer?id=Publisher05";
                    break;
                case "briberio":  
                    url = "https://play.google.com/store/apps/developer?id=Publisher06";
                    break;
                case "galravo":  
                    url = "https://play.google.com/store/apps/developer?id=Publisher07";
                    break;
                case "quasato":   
                    url = "https://play.google.com/store/apps/developer?id=Publisher08";
                    break;
                case "talnedex":   
                    url = "https://play.google.com/store/apps/developer?id=Publisher09";
                    break;
                case "evvenor":    
                    url = "https://play.google.com/store/apps/developer?id=Publisher10";
                    break;
                case "lanridor":
                url = "https://play.google.com/store/apps/developer?id=Publisher11";
                    break;
                case "calrolor":  
                    url = "https://play.google.com/store/apps/developer?id=Publisher12";
                    break;
                case "dralevan":  
                    url = "https://play.google.com/store/apps/developer?id=Publisher13";
                    break;
                case "melleto":    
                    url = "https://play.google.com/store/apps/developer?id=Publisher15";
                    break;
                case "talnelor":  
                    url = "https://play.google.com/store/apps/developer?id=Publisher16";
                    break;
                case "galnonor":   
                    url = "https://play.google.com/store/apps/developer?id=Publisher17";
                    break;
                case "lannovex":    
                    url = "https://play.google.com/store/apps/developer?id=Publisher18";
                    break;
                case "fensazo":    
                    url = "https://play.google.com/store/apps/developer?id=Publisher19";
                    break;
                case "branonex":     
                    url = "https://play.google.com/store/apps/developer?id=Publisher20";
                    break;
                case "zenvidex":    
                    url = "https://play.google.com/store/apps/developer?id=Publisher21";
                    break;
                case "torsavia":   
                    // This entry and "branotor" use the numeric dev?id form of a Play developer
                    // page instead of the developer?id name form.
                    url = "https://play.google.com/store/apps/dev?id=1000000000000000022";
                    break;
                case "norrotec":   
                    url = "https://play.google.com/store/apps/developer?id=Publisher23";
                    break;
                case "dalbevex":    
                    url = "https://play.google.com/store/apps/developer?id=Publisher24";
                    break;
                case "valreza":    
                    url = "https://play.google.com/store/apps/developer?id=Publisher25";
                    break;
                case "calmevex":    
                    url = "https://play.google.com/store/apps/developer?id=Publisher26";
                    break;
                case "obbeza":   
                    url = "https://play.google.com/store/apps/developer?id=Publisher27";
                    break;
                case "ixsaro":  
                    url = "https://play.google.com/store/apps/developer?id=Publisher28";
                    break;
                case "torrovik":  
                    url = "https://play.google.com/store/apps/developer?id=Publisher29";
                    break;
                case "branotor":   
                    url = "https://play.google.com/store/apps/dev?id=1000000000000000030";
                    break;
            }
        }
        // Each press opens one address and nothing is cached, so a changed companyName takes
        // effect on the next press.
        Application.OpenURL(url);
    }
}

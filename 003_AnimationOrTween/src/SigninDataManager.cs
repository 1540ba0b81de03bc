/*
 * Holds one sign-in record per VIP level behind a singleton that is created on first access, and
 * stores the list through XmlConvert. GetData replaces the list with the stored one or falls back
 * to defaults.
 */
using System.Collections.Generic;
using Cmd;
using System.Xml;
using System.Xml.Serialization;
using System.Security.Cryptography;

public class SigninDataManager
{
    private static SigninDataManager _SigninDataManager;
    private List<SigninDate> SigninDateList = new List<SigninDate>();
    public static SigninDataManager Instance
    {
        get
        {
            if (_SigninDataManager == null)
            {
                _SigninDataManager = new SigninDataManager();
            }
            return _SigninDataManager;
        }
    }
    /// <summary>
    /// Returns the first record whose VIPLevel equals level, or null.
    /// </summary>
    public SigninDate GetSigninDateFromLevel(int level)
    {
        int length = SigninDateList.Count;
        for (int i = 0; i < length; i++)
        {
            if(SigninDateList[i].VIPLevel==level)
            {
                return SigninDateList[i];
            }
        }
        return null;
    }

    public void SaveData()
    {

        XmlConvert<List<SigninDate>>.SaveData(SigninDateList, "PlayerSigninData");

    }

    /// <summary>
    /// Creates records for VIP levels 0 to 3 with LastSigninDay 0 and LastSigninPos 7 but does not
    /// save them; they persist only after SaveData is called.
    /// </summary>
    public void NewPlayerInit()
    {
        SigninDateList = new List<SigninDate>();
        for (int i = 0; i < 4; i++)
        {
            SigninDate sigdate = new SigninDate();
            sigdate.VIPLevel = i;
            sigdate.LastSigninDay = 0;
            sigdate.LastSigninPos = 7;
            SigninDateList.Add(sigdate);
        }

    }

    public void GetData()
    {
        // Replaces the in-memory list, so records changed but not saved are lost.
        SigninDateList = XmlConvert<List<SigninDate>>.GetData("PlayerSigninData");
        if (SigninDateList==null)
        {
            NewPlayerInit();
        }
    }
}

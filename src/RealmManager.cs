/*
 * Singleton holding the current realm and the page the realm-select screen should open on. Setting
 * CurrentRealm also tells RealmSpecificUiLoader about the change.
 */
using UnityEngine;

public class RealmManager : CalletorSingleton<RealmManager>
{
    [SerializeField] private RealmID mCurrentRealm = RealmID.Belle;
    [SerializeField] private RealmID mRealmSelectStartingPage = RealmID.Frozen;

    private RealmID mRealmSelectTargetPage = RealmID.Frozen;

    public RealmID CurrentRealm
    {
        set
        {
            mCurrentRealm = value;
            CalletorSingleton<RealmSpecificUiLoader>.Get.OnChangeRealm(value);
        }

        get
        {
            return mCurrentRealm;
        }
    }

    public RealmID RealmSelectTargetPage
    {
        set
        {
            mRealmSelectTargetPage = value;
        }
        
        get
        {
            RealmID value = mRealmSelectTargetPage;
            // Reading the value also resets it. If Belle was set, the first read returns Belle and
            // later reads return mRealmSelectStartingPage until it is set again.
            mRealmSelectTargetPage = mRealmSelectStartingPage;

            return value;
        }
    }
}

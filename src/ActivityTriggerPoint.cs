/*
 * Marks a minigame location in a realm. On Start it spawns locked or unlocked particles outside
 * the hub and subscribes to IapManager purchases so a realm purchase respawns them. When the
 * Player collider enters, it registers the minigame with ActivityManager, shows the play popup
 * and, if this is the ActivityHandler target, ends the realm onboarding; leaving hides the popup.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ActivityTriggerPoint : MonoBehaviour
{
    #region Inspector Fields

    [SerializeField]
    private ActivityID _ActivityType;

    [SerializeField]
    private bool _ReverseExitPoint;

    [SerializeField]
    private TriggerChangeRealm _ChangeRealm;

    [SerializeField]
    private string _PreviewImagePath;

    /// <summary>
    /// Appended to "Particles/" plus the current realm's enum name, giving Resources paths such as
    /// "Particles/&lt;realm&gt;/LocationParticlesUnlocked".
    /// </summary>
    private const string cUnlockedParticlesResourcePath = "/LocationParticlesUnlocked";
    private const string cLockedParticlesResourcePath = "/LocationParticlesLocked";

    public ActivityID ActivityID { get { return _ActivityType; } }
    #endregion

    #region Unity Methods

    private void Start()
    {
		// If invoked in the hub - don't spawn the particles cause unecessary
		if (CalletorSingleton<RealmManager>.Get)
        {
			// With a RealmManager present the current realm decides; without one the active scene
			// name is checked instead.
			if (CalletorSingleton<RealmManager>.Get.CurrentRealm != RealmID.Hub)
            {
                SetUpParticles();
            }
		}
		else if (SceneManager.GetActiveScene().name != "Hub")
        {
            SetUpParticles();
        }

        if (CalletorSingleton<IapManager>.Get != null)
        {
            // Purchase events call SetUpParticles again; OnDisable removes the handler.
            CalletorSingleton<IapManager>.Get.PurchaseCompleted += OnPurchaseRealm;
        }
    }

    private void OnDisable()
    {
        if (CalletorSingleton<IapManager>.Get != null)
        {
            CalletorSingleton<IapManager>.Get.PurchaseCompleted -= OnPurchaseRealm;
        }
    }
	
	private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            ActivityManager.Get.SetMinigame(_ActivityType, this.transform.position, _ReverseExitPoint, _PreviewImagePath);
            CalletorSingleton<CalletorPopUpHandler>.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().PlayMinigamePopUp.Show();
            // The popup is shown first, then given the ParentCorner context and, for change-realm
            // points, the change-realm setup.
            CalletorSingleton<CalletorPopUpHandler>.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().PlayMinigamePopUp.SetUpGameContextId(GameContextId.ParentCorner, true);

            if (_ChangeRealm != null)
            {
                CalletorSingleton<CalletorPopUpHandler>.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().PlayMinigamePopUp.SetUpChangeRealm();
            }

            // Belle's path onboarding ends at the point its path leads to.
            if (CalletorSingleton<ActivityHandler>.Get && CalletorSingleton<ActivityHandler>.Get.mTargetTransform == transform)
            {
                CalletorSingleton<OnBoardingManager>.Get.GetOnBoarding(GameContextId.Realm).OnFinishOnBoarding();
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            // Without a RealmManager the popup is left as it is.
            if (!CalletorSingleton<RealmManager>.Get)
            {
                return;
            }

            CalletorSingleton<CalletorPopUpHandler>.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().PlayMinigamePopUp.Hide();
        }
    }

    #endregion

    #region Internal Functions

    private void SetUpParticles()
    {

        // These guards repeat Start's hub checks because purchase events also call this method;
        // both RealmManager and GameContextManager must exist.
        if (!CalletorSingleton<RealmManager>.Get || CalletorSingleton<RealmManager>.Get.CurrentRealm == RealmID.Hub)
        {
            return;
        }
        if (!CalletorSingleton<GameContextManager>.Get || CalletorSingleton<GameContextManager>.Get.CurrentContextId == GameContextId.Hub)
        {
            return;
        }

        // Existing children are destroyed first so each call replaces the particles instead of
        // stacking another instance.
        foreach(Transform child in this.transform)
        {
            Destroy(child.gameObject);
        }

        GameObject particlesPrefab;

        // Locked particles are used only when ActivityManager exists, the current realm is not
        // purchased and this activity is not the free minigame; every other case loads the
        // unlocked ones.
        if (ActivityManager.Get && !CalletorSingleton<UserSaveDataManager>.Get.UserSaveData.PurchaseHistory.RealmPurchased[CalletorSingleton<RealmManager>.Get.CurrentRealm])
        {
            if(ActivityManager.Get.IsFreeMinigame(_ActivityType))
            {
                particlesPrefab = Resources.Load("Particles/" + CalletorSingleton<RealmManager>.Get.CurrentRealm.ToString() + cUnlockedParticlesResourcePath) as GameObject;
            }
            else
            {   
                particlesPrefab = Resources.Load("Particles/" + CalletorSingleton<RealmManager>.Get.CurrentRealm.ToString() + cLockedParticlesResourcePath) as GameObject;
            }
        }
        else
        {
            particlesPrefab = Resources.Load("Particles/" + CalletorSingleton<RealmManager>.Get.CurrentRealm.ToString() + cUnlockedParticlesResourcePath) as GameObject;
        }
        // Parented to this transform so the child loop above removes it on the next call.
        Instantiate(particlesPrefab, transform);
    }

    private void OnPurchaseRealm(object o, System.EventArgs e)
    {
        SetUpParticles();
    }

    #endregion
}

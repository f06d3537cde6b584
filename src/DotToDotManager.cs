/*
 * Loads the dot-to-dot picture for the level chosen in DotToDotUIManager under _ImageRoot and
 * times the round. Update polls DotToDotImageController for GameFinish. On the first frame it is
 * true, FadeBackgroundOut shows the completion popup, stops the timer, sends analytics and raises
 * the UI manager's CompletedGames, with mEndPopupShown limiting this to once per round. The
 * popup's play-again button calls RestartLevel, which swaps in a fresh copy of the same picture
 * and resets the flags and timer.
 */
using UnityEngine;

public class DotToDotManager : MonoBehaviour
{
    private const string cDotToDotImagesPath = "DotToDot/Images/";

    [SerializeField] private Transform _ImageRoot;

    private string mImageID;
    private GameObject mDotToDotImageObject;
    private float mAlpha;
    private bool mEndPopupShown;
    private bool mIsPlaying;
    private float mTimeToComplete;

    private void Start()
    {
        Initialise();
        mIsPlaying = true;
    }

    private void Update()
    {
        // The controller can be absent until a picture holding it is loaded, so it is checked
        // every frame.
        if (DotToDotImageController.Get != null)
        {
            if (DotToDotImageController.Get.GameFinish) FadeBackgroundOut();
        }
        // The timer stops when the game ends; a restart times the new round from zero.
        if(mIsPlaying)
            mTimeToComplete += Time.deltaTime;
    }

    private void Initialise()
    {
        mImageID = DotToDotUIManager.Get.LevelID;
        SetUpImage(mImageID);
        mAlpha = 1f;
        mEndPopupShown = false;
    }

    private void SetUpImage(string ImageID)
    {
        GameObject go = null;
        // With a realm manager the prefab is read from DotToDot/Images/ then the realm name, a
        // slash and the level ID; without one it is read from DotToDot/Images/Hub/ plus the ID.
        if (RealmManager.Get == null)
        {
            go = Resources.Load<GameObject>("DotToDot/Images/Hub/" + ImageID);
        }
        else
        {
            go = Resources.Load<GameObject>(cDotToDotImagesPath + RealmManager.Get.CurrentRealm.ToString() + "/" + ImageID);
        }
        mDotToDotImageObject = Instantiate(go);
        // Parenting, then zeroing the local position and setting unit scale, centres the picture
        // on _ImageRoot at its prefab size.
        mDotToDotImageObject.transform.SetParent(_ImageRoot);
        mDotToDotImageObject.transform.localPosition = Vector3.zero;
        mDotToDotImageObject.transform.localScale = Vector3.one;

    }

    private void FadeBackgroundOut()
    {
        if (!mEndPopupShown)
        {
            EndGamePopup();
            // Set here as well, so that without a popup handler this block still runs only once.
            mEndPopupShown = true;
            mIsPlaying = false;
            // Without a realm manager the picture is the Hub's, as in SetUpImage.
            RealmID realm = RealmManager.Get ? RealmManager.Get.CurrentRealm : RealmID.Hub;
            EventsManager.Get.MinigamesEventsManager.AnalyticsTimeToCompleteActivity(ActivityID.DotToDotGame, mTimeToComplete, realm);
            EventsManager.Get.MinigamesEventsManager.AnalyticsTotalCompletedGames(ActivityID.DotToDotGame, realm, mImageID);
            DotToDotUIManager.Get.CompletedGames++;
        }
    }

    private void RestartLevel()
    {
        // The old picture is destroyed before the same level ID is loaded again, so the new copy
        // starts unfinished.
        Destroy(mDotToDotImageObject);
        mDotToDotImageObject = null;
        mAlpha = 1f;
        SetUpImage(mImageID);
        mEndPopupShown = false;
        mTimeToComplete = 0f;
        mIsPlaying = true;
    }

    private void EndGamePopup()
    {
        if (CalletorPopUpHandler.Get)
        {
            GameCompletePopup popup = CalletorPopUpHandler.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().GameCompletePopup;
            popup.InitialisePlayAgainButton(RestartLevel);
            popup.Show();
            mEndPopupShown = true;
        }
    }
}

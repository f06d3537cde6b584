/*
 * Shows storybook progress for the current realm and animates one newly unlocked page. Initialise
 * reads the saved chapter and page counts, then sets the title, the chapter image, the ticks and
 * the fills for the pages before the new one. It then starts a coroutine that grows the bar,
 * uncovers the colour image, spawns sparks and pulses the new tick. Meanwhile Update keeps the
 * player stopped and, once its timer reaches three seconds, invokes the completion callback and
 * hides.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StoryBookProgressPopup : AnimatedCalletorPopup
{
    [SerializeField] private Image _ChapterImage;
    [SerializeField] private Image _ChapterPreviewImageGreyscaleOverlay;
    [SerializeField] private Text _ChapterTitle;
    [SerializeField] private List<GameObject> _Ticks;
    [SerializeField] private Image _ProgressBar;
    [SerializeField] private AnimationCurve _PulseCurve;

    [SerializeField] private float _FinalSparkAnimScale = 10;
    [SerializeField] private float _PulseTime = 0.6f;

    private const string cChapterTitlePrefix = "Chapter_Text";
    private const string cSparksPath = "Particles/SparkParticles";
    
    private float mTimer = 0;

    private int mCurrentUnlockedChapter;
    private int mCurrentUnlockedPage;

    private System.Action mOnComplete;

    private void Update()
    {
        // With the defaults the animation takes about 2.1 s (a 0.5 s wait, a 1 s fill and a 0.6 s
        // pulse), so it ends before the three-second close.
        if (mTimer < 3)
        {
            if (PlayerGlobals.Get)
            {
                PlayerGlobals.Get.MoveHandler.Stop();
            }
            mTimer += Time.deltaTime;
        }
        else
        {
            mOnComplete?.Invoke();
            Hide();
        }
    }

    /// <summary>
    /// Editor context-menu entry that runs Initialise with no completion callback.
    /// </summary>
    [ContextMenu("Test")]
    public void Test()
    {
        Initialise(null);
    }

    public void Initialise(System.Action onComplete = null)
    {
        mOnComplete = onComplete;
        
        RealmID realm = RealmManager.Get.CurrentRealm;
        
        mCurrentUnlockedChapter = UserSaveDataManager.Get.UserSaveData.StoryBookProgress.ChaptersUnlocked[realm];
        // The saved page count already includes the new page, so subtracting one gives the index
        // being animated; for example, 3 saved pages give index 2, with ticks 0 and 1 shown.
        mCurrentUnlockedPage = UserSaveDataManager.Get.UserSaveData.StoryBookProgress.PagesUnlocked[realm] - 1;

        List<string> chapterNames = StoryBookContentsDataHandler.Load()[realm];

        // The chapter index is zero-based, so one is added to the displayed number.
        _ChapterTitle.text = LocalizationManager.Get.RequestText(cChapterTitlePrefix) + " " + (mCurrentUnlockedChapter + 1);
        Sprite chapterSprite = Resources.Load<Sprite>(chapterNames[mCurrentUnlockedChapter]);
        _ChapterImage.sprite = chapterSprite;
        _ChapterPreviewImageGreyscaleOverlay.sprite = chapterSprite;

        for (int i = 0; i < _Ticks.Count; ++i)
        {
            _Ticks[i].SetActive(i < mCurrentUnlockedPage);
        }

        // The bar fills 1/8 plus 1/8 for each earlier page; index 2 gives 0.125 + 0.25 = 0.375.
        _ProgressBar.fillAmount = (0.125f + mCurrentUnlockedPage / 8f);
        // The greyscale overlay shrinks by 0.2 per page; index 2 leaves 0.6 covered, and five
        // pages clear it fully.
        _ChapterPreviewImageGreyscaleOverlay.fillAmount = 1 - 0.2f*mCurrentUnlockedPage;
        
        StartCoroutine(UnlockPageAnim());
    }

    private IEnumerator UnlockPageAnim()
    {
        yield return new WaitForSeconds(0.5f);

        float timer = 0;
        
        float progressBarStartValue = (0.125f + mCurrentUnlockedPage / 8f);
        float progressBarEndValue = (0.125f + (mCurrentUnlockedPage + 1) / 8f);

        float previewImageStartValue = 1 - 0.2f * mCurrentUnlockedPage;
        float previewImageEndValue = 1 - 0.2f * (mCurrentUnlockedPage + 1);
        // The timer runs from 0 to 1 as the Lerp factor, so the fill takes about a second; the end
        // values are then set exactly because the last frame stops short of 1.
        while (timer < 1f)
        {
            _ProgressBar.fillAmount = Mathf.Lerp(progressBarStartValue, progressBarEndValue, timer);
            _ChapterPreviewImageGreyscaleOverlay.fillAmount = Mathf.Lerp(previewImageStartValue, previewImageEndValue, timer);

            timer += Time.deltaTime;
            yield return null;
        }
        
        _ProgressBar.fillAmount = progressBarEndValue;
        _ChapterPreviewImageGreyscaleOverlay.fillAmount = previewImageEndValue;

        GameObject sparksPrefab = (GameObject)Resources.Load(cSparksPath);
        // When the new page is the last tick, an enlarged spark burst goes on the chapter image's
        // grandparent; otherwise sparks appear at the new tick's parent.
        if (mCurrentUnlockedPage == _Ticks.Count - 1)
        {
            GameObject finalSparks = Instantiate(sparksPrefab, _ChapterImage.transform.parent.parent);
            finalSparks.transform.localScale = Vector3.one * _FinalSparkAnimScale;
        }
        else
        {
            Instantiate(sparksPrefab, _Ticks[mCurrentUnlockedPage].transform.parent);
        }
        
        _Ticks[mCurrentUnlockedPage].SetActive(true);

        // The timer continues from the fill loop, so the pulse curve is sampled from about 0 to 1
        // over _PulseTime, scaling the tick's parent evenly on all axes.
        while (timer < 1f + _PulseTime)
        {
            float scale = _PulseCurve.Evaluate((timer - 1f) / _PulseTime);

            _Ticks[mCurrentUnlockedPage].transform.parent.transform.localScale = new Vector3(scale, scale, scale);
            
            timer += Time.deltaTime;
            yield return null;
        }
    }
}

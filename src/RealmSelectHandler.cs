/*
 * Singleton driving the realm-select storybook: it keeps a rolling window of three page objects in
 * mPages plus a page counter mPageIndex, and turns pages by setting each page's
 * StoryBookPageAnimator Modififier. NextPage and PreviousPage recycle pages at the ends of the
 * list so it stays at three, fade the overlay UI out, then restart a delayed fade-in. Start must
 * run before either is called, since it builds the list and sets the counter to 2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RealmSelectHandler : CalletorSingleton<RealmSelectHandler>
{
    [SerializeField] private GameObject _PagePrefab     = default;
    [SerializeField] private Transform  _PageRoot       = default;
    [SerializeField] private GameObject _PageUI         = default;

    [SerializeField] private Button     _PreviousButton = default;
    [SerializeField] private Button     _NextButton     = default;

    [SerializeField] private Material   _BellePage1     = default;
    [SerializeField] private Material   _BellePage2     = default;

    // Constants
    const int cNumberOfActivePages = 3;

    /// <summary>
    /// Holds three pages; while mPageIndex is 3 or more, First is the most recently turned page,
    /// and at 2 it is the unturned top page.
    /// </summary>
    LinkedList<GameObject> mPages;
    /// <summary>
    /// Starts at 2; NextPage adds one and PreviousPage subtracts one, and it never goes below 2.
    /// </summary>
    int mPageIndex;

    void Start()
    {
        mPages = new LinkedList<GameObject>();
        for (int i = 0; i < cNumberOfActivePages; i++)
        {
            GameObject page = Instantiate(_PagePrefab, _PageRoot);
            // Only the first two pages get the Belle materials, in slots 0 and 1; the array is
            // copied out, edited and assigned back because the materials getter returns a copy.
            if(i == 0)
            {
                Material[] mats = page.GetComponentInChildren<SkinnedMeshRenderer>().materials;
                mats[0] = _BellePage1;
                page.GetComponentInChildren<SkinnedMeshRenderer>().materials = mats;
            }
            if (i == 1)
            {
                Material[] mats = page.GetComponentInChildren<SkinnedMeshRenderer>().materials;
                mats[1] = _BellePage2;
                page.GetComponentInChildren<SkinnedMeshRenderer>().materials = mats;
            }
            // Lower render queues draw first: page 0 gets 2000, page 1 gets 1999 and page 2 gets
            // 1998, so later pages in the stack draw before earlier ones.
            page.GetComponentInChildren<SkinnedMeshRenderer>().materials[1].renderQueue = 2000 - i;
            mPages.AddLast(page);
        }

        mPageIndex = 2;
        UpdateButtons();
    }

    public void NextPage()
    {
        Debug.Log(mPageIndex);
        // At index 2 the first page is still unturned, so it is turned in place. Otherwise the
        // already-turned first page is scheduled for destruction and dropped, the next page is
        // turned, and a fresh page is appended, keeping three. For example, [A,B,C] at 2 becomes A
        // turned at 3, and the next call gives [B,C,D] at 4.
        if (mPageIndex == 2)
        {
            AnimatePageForwards(mPages.First.Value);
        }
        else
        {
            GameObject pageToDestroy = mPages.First.Value;

            StartCoroutine(DestroyPage(pageToDestroy));

            mPages.RemoveFirst();
            AnimatePageForwards(mPages.First.Value);
            GameObject newPage = Instantiate(_PagePrefab, _PageRoot);
            mPages.AddLast(newPage);
        }

        StartCoroutine(HidePage(mPageIndex - 2));
        mPageIndex++;
        // The string form of StopCoroutine only stops a ShowPage started by name, which is why it
        // is started by name here; repeated clicks therefore restart the delayed fade-in instead
        // of stacking several.
        StopCoroutine("ShowPage");
        StartCoroutine("ShowPage", 0.8f);
        UpdateButtons();
    }

    public void PreviousPage()
    {
        Debug.Log(mPageIndex);
        // Index 2 is the first spread, so there is nothing to go back to; UpdateButtons also
        // disables the button there.
        if (mPageIndex < 3)
        {
            return;
        }
        else if (mPageIndex == 3)
        {
            // At 3 the first page is the only one ever turned, so turning it back needs no
            // recycling.
            AnimatePageBackwards(mPages.First.Value);
        }
        else
        {
            // Mirror of NextPage: a new page with NormalisedTime 1 is placed at the front as the
            // earlier turned page, the current first page is turned back, and the last page is
            // dropped and destroyed later. For example, [B,C,D] at 4 becomes [N,B,C] at 3.
            GameObject newPage = Instantiate(_PagePrefab, _PageRoot);
            newPage.GetComponent<StoryBookPageAnimator>().NormalisedTime = 1;
            AnimatePageBackwards(mPages.First.Value);
            mPages.AddFirst(newPage);
            GameObject pageToDestroy = mPages.Last.Value;
            StartCoroutine(DestroyPage(pageToDestroy));
            mPages.RemoveLast();
        }

        StartCoroutine(HidePage(mPageIndex - 2));
        mPageIndex--;
        StopCoroutine("ShowPage");
        StartCoroutine("ShowPage", 0.8f);
        UpdateButtons();
    }

    /// <summary>
    /// Fades the overlay in: after delay it activates _PageUI and zeroes every Image's alpha, waits
    /// delay again, then raises the first Image's and first Text's alpha by deltaTime each frame
    /// and copies them to all children, which takes about a second. _PageUI needs at least one
    /// Image and one Text. The first 0.8 s wait lets HidePage's fade, about a third of a second
    /// from full alpha, finish.
    /// </summary>
    IEnumerator ShowPage(float delay)
    {
        yield return new WaitForSeconds(delay);
        _PageUI.SetActive(true);

        Image[] childImages = _PageUI.GetComponentsInChildren<Image>();
        Text[] childText = _PageUI.GetComponentsInChildren<Text>();

        foreach (Image img in childImages)
        {
            Color imageTemp = img.color;
            imageTemp.a = 0f;
            img.color = imageTemp;
        }

        yield return new WaitForSeconds(delay);

        while (childImages[0].color.a < 1f)
        {
            Color imageTemp = childImages[0].color;
            imageTemp.a += Time.deltaTime;

            Color textTemp = childText[0].color;
            textTemp.a += Time.deltaTime;

            foreach (Image img in childImages)
            {
                img.color = imageTemp;
            }
            foreach (Text txt in childText)
            {
                txt.color = textTemp;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Fades the overlay out three times faster than ShowPage fades it in, looping until the first
    /// Image's alpha reaches zero; every Image and Text follows the first one's value.
    /// </summary>
    IEnumerator HidePage(int textIndex)
    {
        Image[] childImages = _PageUI.GetComponentsInChildren<Image>();
        Text[] childText = _PageUI.GetComponentsInChildren<Text>();

        while (childImages[0].color.a > 0f)
        {
            Color imageTemp = childImages[0].color;
            imageTemp.a -= Time.deltaTime * 3;

            Color textTemp = childText[0].color;
            textTemp.a -= Time.deltaTime * 3;

            foreach (Image img in childImages)
            {
                img.color = imageTemp;
            }
            foreach (Text txt in childText)
            {
                txt.color = textTemp;
            }

            yield return null;
        }
    }

    /// <summary>
    /// Leaves a dropped page in the scene for two seconds before destroying it.
    /// </summary>
    IEnumerator DestroyPage(GameObject page)
    {
        yield return new WaitForSeconds(2);
        Destroy(page);
    }

    /// <summary>
    /// Turning forward sets Modififier to 1.0, and AnimatePageBackwards sets -1.0 on the same
    /// component.
    /// </summary>
    void AnimatePageForwards(GameObject page)
    {
        StoryBookPageAnimator animator = page.GetComponent<StoryBookPageAnimator>();
        animator.Modififier = 1.0f;
    }

    void AnimatePageBackwards(GameObject page)
    {
        StoryBookPageAnimator animator = page.GetComponent<StoryBookPageAnimator>();
        animator.Modififier = -1.0f;
    }

    void UpdateButtons()
    {
        // Previous is interactable only from index 3, matching the early return in PreviousPage;
        // Next has no upper bound and is always interactable.
        _PreviousButton.interactable = mPageIndex >= 3;
        _NextButton.interactable = true;
    }
}

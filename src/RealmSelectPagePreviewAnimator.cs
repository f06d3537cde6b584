/*
 * Slideshow on a UI Image: Awake loads six sprites from Resources at _ResourcePath followed by the
 * numbers 0 to 5, and Update swaps the image's sprite every _TimeBetweenImages seconds, cycling
 * through them. Nothing changes while _PageImage is unassigned.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class RealmSelectPagePreviewAnimator : MonoBehaviour
{
    [Header("Images")]
    [SerializeField] private Image _PageImage  = default;

    [SerializeField] private string _ResourcePath = "RealmSelectImages/Belle/screen_";       // Path for loading images
    [SerializeField] private float _TimeBetweenImages = default;

    private int mNumberOfImages = 6;
    private List<Sprite> mImages;

    private bool mCanChangeImage;
    private float mCounter;
    private int mNextImage;

    void Awake()
    {
        mImages = new List<Sprite>();

        for (int i = 0; i < mNumberOfImages; i++)
        {
            // Resources.Load returns null for a missing path, so a gap in the numbered sprites
            // leaves a null entry instead of throwing.
            Sprite image = Resources.Load<Sprite>(_ResourcePath + i);
            mImages.Add(image);
        }

        mCanChangeImage = true;
        mCounter = 0f;
        mNextImage = 1;
    }

    void Update()
    {
        if (mCanChangeImage && _PageImage != null)
        {
            if (mCounter < _TimeBetweenImages)
            {
                mCounter += Time.deltaTime;
            }
            else
            {
                // mNextImage starts at 1 and is incremented before use, so the first swap shows
                // sprite 2, followed by 3, 4, 5, 0, 1 and round again.
                mNextImage++;
                if (mNextImage == mNumberOfImages)
                {
                    mNextImage = 0;
                }

                _PageImage.sprite = mImages[mNextImage];
                mCounter = 0f;
            }
        }
    }
}

using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The parents' gate: a pin pad pop-up shown before the parents' corner and every purchase. Each
/// showing sets a fresh challenge, its digits written out in words, that a grown-up taps on the pad;
/// the callback runs only after the right answer. Too many wrong answers lock the pad until
/// DAYS_TO_RESET_AGE_VERIFICATION_LOCK_TIMER days have passed, saved with the parents' settings.
/// </summary>
public class AgeVerification : AnimatedCalletorPopup
{
    private const int cMaxWrongAnswers = 3;
    private const string cDigitLocTag = "PC_Pinpad_Digit_";

    [SerializeField] private Text _ChallengeText;
    [SerializeField] private Text _EnteredText;
    [SerializeField] private GameObject _PinPad;
    [SerializeField] private GameObject _LockedMessage;

    private static AgeVerification sInstance;
    public static AgeVerification Get => sInstance != null ? sInstance : null;

    private Action mOnVerified;
    private readonly List<int> mEnteredDigits = new List<int>();
    private int mWrongAnswers;

    private void Awake()
    {
        sInstance = this;
    }

    private void OnDestroy()
    {
        if (sInstance == this)
        {
            sInstance = null;
        }
    }

    private ParentsCornerSettings Settings => ParentsSettingHandler.Get.Settings;

    public override void Show()
    {
        base.Show();

        mWrongAnswers = 0;
        NewChallenge();
    }

    /// <summary>
    /// onVerified runs once, after the pop-up hides, when the challenge shown is answered.
    /// </summary>
    public void Show(Action onVerified)
    {
        Show();
        mOnVerified = onVerified;
    }

    /// <summary>
    /// Closing drops the callback, so only a right answer lets it run.
    /// </summary>
    public override void Hide()
    {
        mOnVerified = null;
        base.Hide();
    }

    public void OnClickNumber(int number)
    {
        if (IsLocked())
        {
            return;
        }

        mEnteredDigits.Add(number);
        UpdateEnteredText();

        if (mEnteredDigits.Count < Settings.PINNumbers.Length)
        {
            return;
        }

        for (int i = 0; i < Settings.PINNumbers.Length; i++)
        {
            if (mEnteredDigits[i] != Settings.PINNumbers[i])
            {
                OnWrongAnswer();
                return;
            }
        }

        Action onVerified = mOnVerified;
        Hide();
        onVerified?.Invoke();
    }

    private void OnWrongAnswer()
    {
        mWrongAnswers++;

        if (mWrongAnswers >= cMaxWrongAnswers)
        {
            Settings.PinLocked = true;
            Settings.LastSessionAt = DateTime.Now;
            ParentsSettingHandler.Get.SaveSettings();
        }

        NewChallenge();
    }

    /// <summary>
    /// A lock ends once the timer has passed since the lock was set.
    /// </summary>
    private bool IsLocked()
    {
        if (Settings.PinLocked && DateTime.Now >= Settings.LastSessionAt.AddDays(ParentsCornerSettings.DAYS_TO_RESET_AGE_VERIFICATION_LOCK_TIMER))
        {
            Settings.PinLocked = false;
            ParentsSettingHandler.Get.SaveSettings();
        }

        return Settings.PinLocked;
    }

    private void NewChallenge()
    {
        mEnteredDigits.Clear();
        UpdateEnteredText();

        bool locked = IsLocked();
        _PinPad.SetActive(!locked);
        _LockedMessage.SetActive(locked);

        var words = new List<string>();
        for (int i = 0; i < Settings.PINNumbers.Length; i++)
        {
            Settings.PINNumbers[i] = UnityEngine.Random.Range(0, 10);
            words.Add(LocalizationManager.Get.RequestText(cDigitLocTag + Settings.PINNumbers[i]));
        }

        _ChallengeText.text = locked ? string.Empty : string.Join(", ", words);
    }

    private void UpdateEnteredText()
    {
        _EnteredText.text = new string('*', mEnteredDigits.Count);
    }
}

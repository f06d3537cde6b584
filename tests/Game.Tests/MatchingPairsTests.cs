/*
 * Tests the matching pairs minigame: the difficulty slider, the dealt grid of paired cards,
 * face-up and grey matched states, and the completion pop-up with its replay. A card's face is the
 * image on its first child, and its alpha shows whether the card is turned. DealtCards waits for
 * the deal to finish before reading the grid, and Pick taps two cards and then waits for the
 * check.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MatchingPairsTests : GameTest
{
    readonly MatchingPairsGameScene mScene;

    public MatchingPairsTests() { mScene = new MatchingPairsGameScene(); }

    /// <summary>
    /// Alpha 0 means face down and 1 face up.
    /// </summary>
    static Image Face(MatchingPairsCardHandler card) => card.transform.GetChild(0).GetComponent<Image>();

    MatchingPairsCardHandler[] DealtCards()
    {
        // 300 frames let the deal finish; the assert fails here if the game has not started by
        // then.
        Player.RunFrames(300);
        Assert.True(mScene.Controller.IsGameStarted);
        return mScene.Grid.GetComponentsInChildren<MatchingPairsCardHandler>();
    }

    // Two picks, then the wait for the check and the flip.
    static void Pick(MatchingPairsCardHandler first, MatchingPairsCardHandler second)
    {
        SceneParts.Tap(first);
        SceneParts.Tap(second);
        // 45 frames cover the check and then either the flip back or the match.
        Player.RunFrames(45);
    }

    [Fact]
    public void EasyGridDealsPairsKeepsMatchesUpAndTheLastPairCompletes()
    {
        MinigameParts.Play(ActivityID.MatchingPairsGame, DataPath);
        // The slider moves to Easy while a Hard grid is being dealt.
        mScene.Difficulty.value = 2;
        Player.RunFrames(90);
        mScene.Difficulty.value = 0;

        MatchingPairsCardHandler[] cards = DealtCards();
        Assert.Equal(mScene.Sizes[0].x * mScene.Sizes[0].y, cards.Length);
        List<string> belleCards = MatchingPairsDataHandler.Load()[RealmID.Belle];
        // Grouped by card id: half as many groups as cards, two cards in each, one distinct face
        // per pair, every face from the RealmID.Belle list, and all face down.
        var pairs = cards.GroupBy(c => c.CardId).ToList();
        Assert.Equal(cards.Length / 2, pairs.Count);
        Assert.All(pairs, p => Assert.Equal(2, p.Count()));
        Assert.Equal(pairs.Count, cards.Select(c => Face(c).sprite.name).Distinct().Count());
        Assert.All(cards, c => Assert.Contains(Face(c).sprite.name, belleCards));
        Assert.All(cards, c => Assert.Equal(0f, Face(c).color.a));

        // A mismatched pick turns both cards back face down.
        MatchingPairsCardHandler odd = pairs[1].First();
        Pick(pairs[0].First(), odd);
        Assert.Equal(0f, Face(odd).color.a);
        Assert.Equal(0f, Face(pairs[0].First()).color.a);

        GameCompletePopup popup = CalletorPopUpHandler.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().GameCompletePopup;
        foreach (var pair in pairs)
        {
            Assert.False(popup.IsOpen);
            Pick(pair.First(), pair.Last());
            // Matched pairs stay face up.
            Assert.All(pair, c => Assert.Equal(1f, Face(c).color.a));
        }
        Assert.True(popup.IsOpen);

        // After 125 frames the pop-up's button closes it and deals a new grid of six face-down
        // cards.
        Player.RunFrames(125);
        SceneParts.Tap(popup.GetComponentInChildren<Button>());
        Assert.False(popup.IsOpen);
        cards = DealtCards();
        Assert.Equal(6, cards.Length);
        Assert.All(cards, c => Assert.Equal(0f, Face(c).color.a));
        MinigameParts.Leave(mScene.Exit);
    }

    [Fact]
    public void OnlyAFaceDownCardOfADealtGridCanBePicked()
    {
        MinigameParts.Play(ActivityID.MatchingPairsGame, DataPath);
        Player.RunFrames(30);
        // A card tapped only 30 frames into the deal does not turn.
        MatchingPairsCardHandler dealing = Object.FindObjectOfType<MatchingPairsCardHandler>();
        SceneParts.Tap(dealing);
        Assert.Equal(0f, Face(dealing).color.a);

        MatchingPairsCardHandler[] cards = DealtCards();
        MatchingPairsCardHandler card = cards[0], partner = cards.Last(c => c.CardId == card.CardId);
        // Tapping the same card twice leaves it face up but not matched, so it does not turn grey.
        Pick(card, card);
        Assert.Equal(1f, Face(card).color.a);
        Assert.NotEqual(Color.grey, card.GetComponent<Image>().color);

        // Its partner then matches it, and both cards turn grey.
        SceneParts.Tap(partner);
        Player.RunFrames(45);
        Assert.Equal(Color.grey, card.GetComponent<Image>().color);
        Assert.Equal(Color.grey, partner.GetComponent<Image>().color);
        MinigameParts.Leave(mScene.Exit);
    }
}

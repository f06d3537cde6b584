/*
 * Checks the pop-up handler against a scene built by hand. The constructor builds an inactive
 * handler object, puts a scene pop-up under it and wires that pop-up into the handler's field, and
 * only then activates it. Each test then reads the shared handler, the resource-loaded pop-up
 * property or a button's click handlers.
 */
using TelvoVel.PopUpHandler;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class PopUpTests : GameTest
{
    readonly ExampleSpecificPopUps mPopUps;
    readonly ExamplePopUp mScenePopUp;

    // The pop-up handler as a scene holds it: a pop-up placed under it, referenced by its field.
    public PopUpTests()
    {
        var handler = new GameObject("PopUpHandler");
        // Stays inactive until the pop-up child exists and the field is set, so the handler's wake
        // step finds its scene pop-up already referenced.
        handler.SetActive(false);
        mPopUps = handler.AddComponent<ExampleSpecificPopUps>();
        var scenePopUp = new GameObject("ExamplePopUp");
        scenePopUp.transform.SetParent(handler.transform, false);
        mScenePopUp = scenePopUp.AddComponent<ExamplePopUp>();
        // Sets the private field by name, the way the scene's saved reference would.
        BootScene.SetField(mPopUps, "_ExamplePopUp", mScenePopUp);
        handler.SetActive(true);
    }

    [Fact]
    public void HandlerHidesItsPopUpsOnWake()
    {
        // The handler and the title-specific pop-ups are components on the same object, and the
        // static Get returns that handler.
        Assert.Same(mPopUps.GetComponent<CalletorPopUpHandler>(), CalletorPopUpHandler.Get);
        // The wake step hid the scene pop-up even though it was created active.
        Assert.False(mScenePopUp.gameObject.activeSelf);
        Assert.Same(mPopUps, CalletorPopUpHandler.Get.GetTitleSpecificPopUps<ExampleSpecificPopUps>());
    }

    [Fact]
    public void ExampleButtonShowsBothExamplePopUps()
    {
        var button = new GameObject("Button").AddComponent<ExampleButton>();

        button.OnClickExampleButton();
        button.OnClickResourceExampleButton();

        Assert.True(mScenePopUp.IsOpen && mScenePopUp.gameObject.activeSelf);
        // Reading the property loads the pop-up; the next assertion shows it lands directly under
        // the handler object.
        ExamplePopUp loaded = mPopUps.ExampleResourceLoadPopUp;
        Assert.True(loaded.IsOpen && loaded.gameObject.activeInHierarchy);
        Assert.Same(mPopUps.transform, loaded.transform.parent);
    }

    [Fact]
    public void LoadedPopUpIsKeptUntilClosedThenCleared()
    {
        ExamplePopUp first = mPopUps.ExampleResourceLoadPopUp;
        first.Show();
        // While the pop-up is open, a second read returns the same instance instead of loading
        // another.
        Assert.Same(first, mPopUps.ExampleResourceLoadPopUp);

        mPopUps.ClearLoadedPopUps();
        // Unity destroys objects at the end of a frame, so a frame has to run before the null
        // check means anything; an open pop-up survives the clear.
        Player.RunFrame();
        Assert.True(first != null);

        // Its close button is bound in the prefab to Hide.
        GameObject close = first.transform.GetChild(0).gameObject;
        // Sends a pointer click to the close button, as a real tap would.
        ExecuteEvents.Execute(close, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
        Assert.False(first.IsOpen);
        Assert.False(first.gameObject.activeSelf);
        Player.RunFrame();
        // Unity's overloaded equality reports the hidden pop-up as destroyed after the frame, so
        // the property loads a fresh instance.
        Assert.True(first == null);
        Assert.NotSame(first, mPopUps.ExampleResourceLoadPopUp);
    }
}

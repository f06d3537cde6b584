using UnityEngine;

// Example Specific Pop Ups Class. This will hold all the games specific pop ups in one place for instantiaton with the pop up handler.
// There are a number of ways of dealing this device - such as a prefab that inherits from PopUpHandler OR you can directly access the prefab if it exists

public class ExampleSpecificPopUps : GameSpecificPopUps
{
    [SerializeField] private ExamplePopUp _ExamplePopUp;

    /// <summary>
    /// Loads by name on every read, and the result is cast to ExamplePopUp.
    /// </summary>
    public ExamplePopUp ExampleResourceLoadPopUp
    {
        get
        {
            return (ExamplePopUp) LoadPopUp("ExampleResourcePopUp");
        }
    }

    public ExamplePopUp ExamplePopUp
    {
        get
        {
            return _ExamplePopUp;
        }
    }

    /// <summary>
    /// Defers to the base loader; override here to change how pop-ups are found.
    /// </summary>
    public override GenericCalletorPopup LoadPopUp(string name)
    {
        return base.LoadPopUp(name);
    }
}

using TelvoVel.PopUpHandler;
using UnityEngine;

// Example of a simple pop up button it will instantiate the pop up
// THis is an example of how to call a pop up you load from Resources
namespace TelvoVel.PopUpHandler
{
    /// <summary>
    /// ExampleResourceLoadPopUp loads its pop-up by name from Resources, while ExamplePopUp uses a
    /// reference set in the Inspector.
    /// </summary>
    public class ExampleButton : MonoBehaviour
    {
        public void OnClickResourceExampleButton()
        {
            CalletorSingleton<CalletorPopUpHandler>.Get.GetTitleSpecificPopUps<ExampleSpecificPopUps>().ExampleResourceLoadPopUp.Show();
        }

        public void OnClickExampleButton()
        {
            CalletorSingleton<CalletorPopUpHandler>.Get.GetTitleSpecificPopUps<ExampleSpecificPopUps>().ExamplePopUp.Show();
        }
    }
}

/*
 * Offers the play pop-up for this point's configured game context while any collider is inside the
 * trigger, and hides it on exit; the pop-up is shown before its context is set.
 */
using UnityEngine;

public class HubTriggerPoint : MonoBehaviour
{
    [SerializeField] GameContextId _GameContextId;

    void OnTriggerEnter(Collider other)
    {      
        CalletorSingleton<CalletorPopUpHandler>.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().PlayMinigamePopUp.Show();
        CalletorSingleton<CalletorPopUpHandler>.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().PlayMinigamePopUp.SetUpGameContextId(_GameContextId);
    }

    private void OnTriggerExit(Collider other)
    {
        CalletorSingleton<CalletorPopUpHandler>.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().PlayMinigamePopUp.Hide();
    }
}

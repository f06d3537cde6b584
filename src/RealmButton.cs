/*
 * Sets the current realm from the serialized value, then switches to the Realm context.
 */
using UnityEngine;

public class RealmButton : MonoBehaviour {

    [SerializeField]
    RealmID _Realm;
    public void OnClick()
    {
        RealmManager.Get.CurrentRealm = _Realm;
        GameContextManager.Get.ChangeContext(GameContextId.Realm);
    }
}

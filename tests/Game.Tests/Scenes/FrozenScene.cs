using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using static HubScene;

// The Frozen realm as the "Frozen" scene holds it, built when it loads: the player root carrying
// Anna, Elsa waiting 10 to the east, the swap pop-up and the swapper, the snow field (slower
// walk, fog, snow footsteps) and a troll's rock.
public class FrozenScene
{
    public PlayerGlobals Player;
    public FrozenCharacterBehaviour Anna, Elsa;
    public GameObject SwapPopup;
    public Button Swap;
    public Component Snow, TrollRock;
    public Animator Troll;

    public FrozenScene() => OnLoad(Build, "Frozen");

    void Build(GameObject root)
    {
        Player = BuildPlayer(root, "Anna");
        Player.tag = "Untagged";
        CameraRig(root, Player, "PlayerCamera");
        SwapPopup = Part<RectTransform>(root, "SwapPopup").gameObject;
        SwapPopup.SetActive(false);
        GameObject characters = Part<Transform>(root, "Characters").gameObject;
        Anna = Hero(root, Player.transform.GetChild(1).gameObject, true);
        Animator elsa = Part<Animator>(characters, "Elsa", 10f, 0f);
        Footsteps(elsa.gameObject.AddComponent<FootstepHandler>());
        Elsa = Hero(root, elsa.gameObject, false);
        FrozenCharacterSwap swap = Part<FrozenCharacterSwap>(root, "Swapper");
        Set(swap, ("_PlayerRoot", Player.transform), ("_CharactersRoot", characters.transform), ("_Anna", Anna), ("_Elsa", Elsa));
        Swap = SceneParts.Button(SwapPopup, "Swap", swap.OnSwitchCharacter);

        Snow = Part<BoxCollider>(root, "SnowField", 0f, 50f);
        Set(Snow.gameObject.AddComponent<SnowArea>(), ("MoveSpeed", 2), ("_Collider", Snow));
        Set(Snow.gameObject.AddComponent<AmbientArea>(), ("FootstepType", GameSFX.Footstep.Snow));
        TrollRock = Part<FrozenTrollsAnimationBehaviour>(root, "TrollRock", -10f, 0f);
        Troll = Part<Animator>(TrollRock.gameObject, "Troll");
        Set(TrollRock, ("_Animator", Troll));
    }

    // A hero gets its collider, agent and obstacle (the player's both off, the waiting one's
    // obstacle on), the swap pop-up and a start point where it stands.
    FrozenCharacterBehaviour Hero(GameObject root, GameObject hero, bool player)
    {
        hero.AddComponent<SphereCollider>();
        hero.tag = player ? "Player" : "Untagged";
        hero.GetComponent<Animator>().parameters = Parameters("Idle", "Walk", "SnowWalk");
        hero.AddComponent<NavMeshAgent>().enabled = false;
        hero.AddComponent<NavMeshObstacle>().enabled = !player;
        FrozenCharacterBehaviour behaviour = hero.AddComponent<FrozenCharacterBehaviour>();
        Set(behaviour, ("_SwitchCharacterPopup", SwapPopup), ("_StartPoint", Part<Transform>(root, hero.name + "Start", hero.transform.position.x, 0f)));
        return behaviour;
    }
}

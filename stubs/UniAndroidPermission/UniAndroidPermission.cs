// Stand-in for the Android permission plugin (UniAndroidPermission, AndroidPermission): the device
// asks no one; the setting ANDROID_PERMISSION_ANSWER (Allow, Deny or DenyAndNeverAskAgain; default
// Deny) is the user's answer to a request. A grant or a "never ask again" is remembered in a file
// in persistentDataPath, as the device keeps it across starts. The answer arrives on the next frame,
// as the plugin's message from the device would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public enum AndroidPermission { WRITE_EXTERNAL_STORAGE }

public class UniAndroidPermission : MonoBehaviour
{
    private const string cGranted = "Granted";
    private const string cNeverAskAgain = "NeverAskAgain";

    private AndroidPermission mPermission;
    private Action mOnAllow, mOnDeny, mOnDenyAndNeverAskAgain;

    private static string FilePath => Path.Combine(Application.persistentDataPath, "AndroidPermissions.txt");

    private static Dictionary<string, string> Remembered() => File.Exists(FilePath)
        ? File.ReadAllLines(FilePath).Select(l => l.Split('=')).ToDictionary(p => p[0], p => p[1])
        : new Dictionary<string, string>();

    private static string State(AndroidPermission permission) => Remembered().TryGetValue(permission.ToString(), out string state) ? state : null;

    private static void Remember(AndroidPermission permission, string state)
    {
        Dictionary<string, string> remembered = Remembered();
        remembered[permission.ToString()] = state;
        File.WriteAllLines(FilePath, remembered.Select(p => p.Key + "=" + p.Value));
    }

    public static bool IsPermitted(AndroidPermission permission) => State(permission) == cGranted;

    public static void RequestPermission(AndroidPermission permission, Action onAllow = null, Action onDeny = null, Action onDenyAndNeverAskAgain = null)
    {
        var request = new GameObject("UniAndroidPermission").AddComponent<UniAndroidPermission>();
        request.mPermission = permission;
        request.mOnAllow = onAllow;
        request.mOnDeny = onDeny;
        request.mOnDenyAndNeverAskAgain = onDenyAndNeverAskAgain;
    }

    private void Update()
    {
        Destroy(gameObject);
        string state = State(mPermission);
        if (state == null)
        {
            switch (Environment.GetEnvironmentVariable("ANDROID_PERMISSION_ANSWER"))
            {
                case "Allow": Remember(mPermission, state = cGranted); break;
                case "DenyAndNeverAskAgain": Remember(mPermission, state = cNeverAskAgain); break;
            }
        }

        if (state == cGranted) mOnAllow?.Invoke();
        else if (state == cNeverAskAgain) mOnDenyAndNeverAskAgain?.Invoke();
        else mOnDeny?.Invoke();
    }
}

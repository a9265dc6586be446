// Stand-in for the Google+ sign-in plugin (PlusPlugin): prints the call.
using UnityEngine;

public static class PlusPlugin
{
    public static void Logout()
    {
        EngineHost.Output("PlusPlugin.Logout()");
    }
}

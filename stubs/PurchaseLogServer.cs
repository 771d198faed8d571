// Stands in for the game's purchase log server: it logs each purchase record posted to it.
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine;

static class PurchaseLogServer {
    /// <summary>Puts the server on this machine's network as the engine stand-in loads; Host.Reset leaves it there.</summary>
#pragma warning disable CA2255 // it stands in for a server that is up before the game
    [ModuleInitializer]
    internal static void Register() {
        WWW.hosts["purchase-log.example"] = (url, body) => {
            Debug.Log("Purchase log: " + Encoding.UTF8.GetString(body));
            return "";
        };
    }
}

/*
 * Declares the internal factory for platform configuration and token clients.
 */
using UnityEngine;

namespace GooglePlayGames
{
    internal interface IClientImpl
    {
        GooglePlayGames.Native.PInvoke.PlatformConfiguration
            CreatePlatformConfiguration();

        TokenClient CreateTokenClient(bool reset);
    }
}

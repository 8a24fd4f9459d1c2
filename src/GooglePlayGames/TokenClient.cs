using System;

namespace GooglePlayGames
{
    delegate void ReportProgress(string id, double progress, Action<bool> callback);

    internal interface TokenClient
    {
        /// <summary>Gets the user's email address.</summary>
        /// <remarks>Requires the android.permission.GET_ACCOUNTS permission.
        /// Only available on LOCAL_ENVIRONMENT.</remarks>

        string GetEmail();

        /// <summary>Retrieves the OAuth 2.0 access token.</summary>
        /// <remarks>Can only be called after authentication has finished.
        /// Only available on LOCAL_ENVIRONMENT.</remarks>

        string GetAccessToken();

        /// <summary>Retrieves the Id token. This is generally useful to server
        /// integrations.</summary>
        /// <remarks>Can only be called after authentication has finished.
        /// Only available on LOCAL_ENVIRONMENT.</remarks>

        void GetIdToken(string serverClientId, Action<string> idTokenCallback);

        /// <summary>Sets & notifies the plugin of the current rationale string.</summary>
        /// <remarks>Shouldn't be called when the plugin is not prompting for additional
        /// permissions.</remarks>
        void SetRationale(string rationale);
    }
}

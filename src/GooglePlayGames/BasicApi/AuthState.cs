/*
 * Delegate called with an invitation and whether to auto-accept it.
 */
#region

using GooglePlayGames.BasicApi;
using UnityEngine;

#endregion

namespace GooglePlayGames.BasicApi
{
    public delegate void InvitationReceivedDelegate(Multiplayer.Invitation invitation, bool shouldAutoAccept);
}

/// <summary>
/// Used to store info about a friend's online state and in which room he/she is.
/// </summary>
/// <remarks>
/// Note: This version does not yet query a Web-Service. We leave it open for samples how to sync the friend's online state.
///       Most likely, this could be extended to also fetch the userID etc.
/// </remarks>
public class FriendInfo
{
    /// <summary>Once you're connected, this identifies the user.</summary>
    [System.Obsolete("Use UserId.")]
    public string Name { get { return this.UserId; } }
    /// <summary>Once you're connected, this identifies the user.</summary>
    public string UserId { get; protected internal set; }

    /// <summary>ONLINE or OFFLINE.</summary>
    public bool IsOnline { get; protected internal set; }

    /// <summary>If the player is in a room. </summary>
    public string Room { get; protected internal set; }

    /// <summary>defined by Photon Server</summary>
    public bool IsInRoom
    {
        // Being in a room requires both being online and a non-empty room name.
        get { return this.IsOnline && !string.IsNullOrEmpty(this.Room); }
    }


    public override string ToString()
    {
        // Shows UserId, then "playing" when in a room, "on master" when online without one,
        // otherwise "offline".
        return string.Format("{0}\t is: {1}", this.UserId, this.IsOnline ? this.IsInRoom ? "playing" : "on master" : "offline");
    }
}

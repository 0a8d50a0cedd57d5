using System;

/// <summary>
/// What the result screen shares (UIGameResult.shareConfig, handed to the share panel set by
/// UIGameResult.InitShareConfig); the game reads none of it.
/// </summary>
[Serializable]
public class ShareConfig
{
}

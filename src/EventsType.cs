/// <summary>
/// The game's events, broadcast through EventCenter.
/// </summary>
public enum EventsType
{
    PlayAudio,
    BGMusicSetting,
    ExitGamePanel,
    SettingPanel,
    ShowTipPanel,
    RecognizedTarget,
    SetTrash,
    PlayRusult,
    ShowResultPanel,
    ShowRightTip,
    SelectLevel,
    LevelPanel,
    InitLvStar,
    WishWellPanel,
    ShowWishWellPanel,
}

/// <summary>
/// A player past the tutorial: 500 coins, chara 4 got (not yet seen), rare chara 9 got and seen.
/// </summary>
public abstract class PlayerTest : GameTest
{
    protected void OpenPlayer()
    {
        Open("tutorial_step", 99, "money", 500,
            "chara_album_4", "{\"chara_id\":4,\"get_flg\":1,\"present_flg\":0}",
            "chara_album_9", "{\"chara_id\":9,\"get_flg\":1,\"present_flg\":1}");
    }
}

/// <summary>
/// The aroma and tonic cooldown countdowns. Footer holds them; the timer canvas's "Timer" carries one.
/// </summary>
public interface Timer
{
    void SetEnableAromaTimer(bool isEnable);
    void SetEnableTonicLimitTimer(bool isEnable);
    void SetAromaTimer(string timer);
    void SetTonicLimitTimer(string timer);
}

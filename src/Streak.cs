/// <summary>
/// Counts down a run of pickups. The first Pick shows the run length through Variation.soul. The
/// Pick that brings the count to zero pays Control.instance.GenericBonus(origNum) and plays the
/// bonus clip, and Lost sets the count to -1.
/// </summary>
public class Streak
{
    private int num;
    private int origNum;

    public Streak(int _length)
    {
        num = _length;
        origNum = _length;
    }

    public void AddLength(int _length)
    {
        num += _length;
        origNum += _length;
    }

    public void Pick()
    {
        if (num == origNum && Variation.soul != null)
        {
            Variation.soul.SetIndex(0);
            Variation.soul.SetParam(origNum);
        }
        num--;
        if (num == 0)
        {
            Control.instance.GenericBonus(origNum);
            Audio.instance.Play(Audio.Clips.Bonus, 1f, Control.instance.player.transform.position.x / Control.limit);
        }
    }

    public void Lost()
    {
        num = -1;
    }
}

// Stand-in for one axis of the EasyTouch touch-controls asset: its name and its current value.
public class ETCAxis
{
    public string name;
    public float axisValue;

    public ETCAxis(string name)
    {
        this.name = name;
    }
}

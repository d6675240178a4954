/// <summary>
/// Plain data record of public fields: id, name, info, repeat, price, picture and Prop.
/// </summary>
public class StoreInfo
{
    public int id;
    public string name;
    public string info;
    public int repeat;
    public int price;
    public string picture;
    public string Prop;
}

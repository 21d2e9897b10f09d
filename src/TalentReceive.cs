/// <summary>
/// One row of Resources/Data/TalentReceive.json, in ascending finalMoney: a total above finalMoney
/// at the end of a life earns receivePoint talent points (the last row passed counts).
/// </summary>
public class TalentReceive : TableRow
{
    public double finalMoney;
    public int receivePoint;
}

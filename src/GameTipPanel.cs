/*
 * Shows a land's icon, name and description. SetInfomation takes the land id as args[0], plays the
 * entry animation and fills the fields from that id's LandTable row, loading the icon from
 * Sprite/CityName by id.
 */
using UnityEngine;
using UnityEngine.UI;

//地块点击面板
public class GameTipPanel : BasePanel
{
    public Image cityIcon;//地区图片
    public Text cityName;//地区名称
    public Text cityInfo;//地区描述
    private int ID;//当前地区
    public override void SetInfomation(params object[] args)
    {
        OnStart(null);//调用入场动画
        ID = (int)args[0];
        ShowInfo();
    }
    public override void OnExit()
    {
        OnEnd(); //退出 运行出出场动画
    }
    void ShowInfo()//显示gameObject信息
    {
        LandTable Item = Table<LandTable>.Find(ID);
        cityIcon.sprite = Resources.Load<Sprite>("Sprite/CityName/" + ID);
        cityIcon.SetNativeSize();
        cityName.text = Item.name;
        cityInfo.text = Item.desc;
    }
}

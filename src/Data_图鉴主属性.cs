/*
 * Holds one encyclopedia entry: on start it builds a stats summary from the linked unit's
 * attributes, each frame it shows the entry's sprite, and pressing it makes it the manager's
 * current selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class Data_图鉴主属性 : MonoBehaviour {

    public UnityEngine.UI.Image 显示图片;

    public Sprite 资源_图片;

    public string 资源_文字属性;

    public string 资源_文字简介;

    public string 资源_文字抗性;

    public string 资源_文字描述;

    public string 基础属性; //由资源_单位直接获取.

    public string 技能介绍;

    public GameObject 资源_单位; //获取属性,直接生成描述.


    // Use this for initialization
    void Start () {

        //获取单位资源描述.
        if (资源_单位 != null) {

            Data_单位主属性 单位属性 = 资源_单位.GetComponent<Data_单位主属性>();

            if (单位属性 != null) {

                // A damage of 0 or less picks the health, armor and give-interval layout; any
                // positive damage lists health, attack value and attack interval instead.
                if (单位属性.攻击_伤害值 <= 0) { 基础属性 = "生命值:" + System.Convert.ToString( 单位属性.生命值_上限值 ) + "/防具:" + System.Convert.ToString( 单位属性.防具_上限值 ) + "/给予间隙:" + System.Convert.ToString( 单位属性.攻击_间隔上限 ); }
                else { 基础属性 = "生命值:" + System.Convert.ToString( 单位属性.生命值_上限值 ) + "/攻击值:" + System.Convert.ToString( 单位属性.攻击_伤害值 ) + "/攻击间隙:" + System.Convert.ToString( 单位属性.攻击_间隔上限 ); }

                if (单位属性.移动_移动速度 > 0) { 基础属性 += "移动速度:" + System.Convert.ToString( 单位属性.移动_移动速度 ); }

                if (单位属性.宇宙能量_上限值 > 0) { 基础属性 += "能量上限:" + System.Convert.ToString( 单位属性.宇宙能量_上限值 ); }
            }
        }

    }
	
	// Update is called once per frame
	void Update () {

        //动态图片.
        显示图片.sprite = 资源_图片;

    }

    /// <summary>
    /// Stores this entry as the manager's current selection when pressed.
    /// </summary>
    public void 按下() {

        Mannger_图鉴管理器.GetMannger.当前选择图鉴 = this;

    }

}

using UnityEngine;
using UnityEngine.UI;

public class Data_前进波数限制 : MonoBehaviour
{
    public int 波数;
    public Button 按钮;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Only ever enables, never disables, so once unlocked the button stays interactable.
        // Current wave defaults to 1, which fails the "> 1" test until progress exists.
        if (PlayerPrefs.GetInt("无尽_当前波数", 1) < 波数 && PlayerPrefs.GetInt("无尽_最大波数") >= 波数 && PlayerPrefs.GetInt("无尽_当前波数", 1) > 1 && !Mannger_UI管理器.GetMannger.无尽模式2)
        {
            按钮.interactable = true;
        }
        // Second endless mode reads its own "2"-suffixed keys.
        if (PlayerPrefs.GetInt("无尽_当前波数2", 1) < 波数 && PlayerPrefs.GetInt("无尽_最大波数2") >= 波数 && PlayerPrefs.GetInt("无尽_当前波数2", 1) > 1 && Mannger_UI管理器.GetMannger.无尽模式2)
        {
            按钮.interactable = true;
        }
    }
}

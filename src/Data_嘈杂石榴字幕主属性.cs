/*
 * Animates a floating text popup: the root drifts sideways while the child image falls under
 * gravity, bounces on a floor line, then fades and destroys itself, all scaled by the manager's
 * game speed.
 */
using UnityEngine;

public class Data_嘈杂石榴字幕主属性 : MonoBehaviour {

    public Transform 图像;

    public float 尺寸;

    public float Y落点;

    public float Y速度;

    public float Y厚度;

    public float X速度;

    public float R速度;

    public int 落地次数;

    private float 生命周期 = 1.5f;


    // Use this for initialization
    void Start () {

        Y速度 = Random.Range( 4f, 6f );
        X速度 = Random.Range( -4f, 4f );
		
        if (PlayerPrefs.GetInt("开关特效") == 1) { Object.Destroy(gameObject); }
    }
	
	// Update is called once per frame
	void Update () {

        // Lower positions draw on top; for example, y = 1.5 gives -150 + 100 = -50.
        GetComponent<Canvas>().sortingOrder = (int)(transform.position.y * -100) + 100;

        transform.Translate( new Vector2( X速度, 0 ) * 尺寸 * Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 );

        图像.Translate( new Vector2( 0, Y速度 ) * 尺寸 * Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度 );

        Y速度 -= 16 * Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;

        X速度 = Mathf.Lerp( X速度, 0, Time.deltaTime * 3 );

        R速度 = Mathf.Lerp( R速度, 0, Time.deltaTime * 3 );

        // Starts at 1.5 and drains 1.5 per second at speed 1, and alpha follows it once it drops
        // to 1, so the fade covers the last two thirds of a second.
        生命周期 -= 1.5f * Time.deltaTime * Mannger_游戏管理器.GetMannger.游戏属性_游戏速度;

        if (生命周期 <= 1) { 图像.GetComponent<UnityEngine.UI.Text>().color = new Color( 图像.GetComponent<UnityEngine.UI.Text>().color.r, 图像.GetComponent<UnityEngine.UI.Text>().color.g, 图像.GetComponent<UnityEngine.UI.Text>().color.b, 生命周期 ); }

        if (生命周期 <= 0) { Object.Destroy( gameObject ); }

        //碰撞检测
        if (图像.position.y < Y落点 + Y厚度 * 尺寸) {

            图像.position = new Vector2( 图像.position.x, Y落点 + Y厚度 * 尺寸 );

            落地次数 += 1;

            // Only the first two landings bounce, at 3 and then 1.5; later landings just clamp, so
            // the text rests on the floor line.
            if (落地次数 == 1) { Y速度 = 3; }
            if (落地次数 == 2) { Y速度 = 1.5f; }
        }


    }
}

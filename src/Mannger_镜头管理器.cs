using UnityEngine;

/// <summary>
/// Sits on the camera. 震动 shakes it around its rest position, the offset shrinking to nothing
/// over 震动_时长 seconds, then puts it back.
/// </summary>
public class Mannger_镜头管理器 : MonoBehaviour{
	public static Mannger_镜头管理器 GetMannger;

	public float 震动_时长 = 0.3f;
	private Vector3 初始位置;
	private float 震动_强度;
	private float 震动_剩余;

	void Awake(){
		GetMannger = this;
		初始位置 = transform.position;
	}

	public void 震动(float 强度){
		震动_强度 = 强度;
		震动_剩余 = 震动_时长;
	}

	void Update(){
		if(震动_剩余 <= 0){
			return;
		}
		震动_剩余 -= Time.deltaTime;
		if(震动_剩余 <= 0){
			transform.position = 初始位置;
			return;
		}
		float 幅度 = 震动_强度 * 震动_剩余 / 震动_时长;
		transform.position = 初始位置 + new Vector3(Random.Range(-幅度, 幅度), Random.Range(-幅度, 幅度), 0);
	}
}

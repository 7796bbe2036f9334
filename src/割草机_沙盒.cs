using UnityEngine;

public class 割草机_沙盒 : MonoBehaviour
{
    public DragonBones.UnityArmatureComponent Data_Arm;
    // Start is called before the first frame update
    private void Start()
    {
        // Plays only the idle animation; the mower here does not move or attack.
        Data_Arm.animation.Play("stand0");
    }

    // Update is called once per frame
    private void Update()
    {
        
    }
}

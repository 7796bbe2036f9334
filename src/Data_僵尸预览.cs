/*
 * On start, plays the stand0 animation on each direct child that has a DragonBones armature
 * component, and skips children without one.
 */
using DragonBones;
using UnityEngine;
using UnityEngine.UI;

public class Data_僵尸预览 : MonoBehaviour
{
    private void Start()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            var ArmatureComponent = transform.GetChild(i).GetComponent<UnityArmatureComponent>();
            if (ArmatureComponent != null)
            {
                ArmatureComponent.animation.Play("stand0");
                if (ArmatureComponent.armature.name == "铁栅门僵尸")
                {
                    // For this one armature, the second Play call replaces the stand0 animation
                    // that was just started.
                    ArmatureComponent.animation.Play("stand_zl0");
                }
            }
        }
    }
}

/*
 * Links a group of bricks so that a clean hit on one breaks them all. The constructor gives each
 * brick a back-reference to the group. Hit and VJump both end in Vanish, which clears those
 * references and the list.
 */
using System.Collections.Generic;
using UnityEngine;


public class BrickHive

{
    public BrickHive(GameObject[] _bricks)
    {
        hive = new List<Brick>();
        foreach (GameObject obj in _bricks)
        {
            Brick brick = obj.GetComponent<Brick>();
            hive.Add(brick);
            brick.hive = this;
        }
    }

    public void VJump(Entity _e)
    {
        if (Tutorial.running)
        {
            StoreGeneral.instance.tutorial.Step1EnemyVoid();
        }
        Vanish();
    }

    public void Vanish()
    {
        foreach (Brick item in hive)
        {
            item.hive = null;
        }
        // The list is null from here on, so Hit cannot run on this hive again. No brick points to
        // it any more.
        hive = null;
    }

    public void Hit(Brick _brick, bool _firstHit = false)
    {
        Audio.instance.Play(Audio.Clips.BreakWall, 1f, 0f);
        foreach (Brick item in this.hive)
        {
            if (item.isActiveAndEnabled)
            {
                item.Die(false);
            }
        }
        Vanish();
    }

    private List<Brick> hive;
}

/*
 * A tutorial zombie that overrides the base zombie's show, hide and death behaviour. Hide freezes
 * animation, disables sprites and colliders, and moves the object and its collider objects to
 * layer 2, Unity's built-in Ignore Raycast layer. Show undoes the sprite, collider and layer
 * changes and sets animation speed back to 1. DeadZombie takes the object out of raycasts, plays a
 * death animation, tells the zombie manager after a short delay and then destroys the object.
 */
using UnityEngine;
using System.Collections;

public class ZombieTutorialScript : ZombieScript {
    public override void Show()
    {
        foreach (AnimationState state in animation)
        {
            state.speed = 1f;
        }

        gameObject.layer = 0;
        Sprite[] sprites = GetComponentsInChildren<Sprite>();

        foreach (Sprite mSprite in sprites)
        {
            // Sprites are unhidden only when m_bView is false, but they are enabled either way.
            if (false == m_bView)
                mSprite.Hide(false);

            mSprite.enabled = true;
            if (mSprite.collider)
            {
                mSprite.collider.enabled = true;
                mSprite.gameObject.layer = 0;
            }
        }

        Transform[] meshList = GetComponentsInChildren<Transform>();

        foreach (Transform mesh in meshList)
        {
            if (mesh.collider)
            {
                mesh.collider.enabled = true;
                mesh.gameObject.layer = 0;
            }
        }
        m_bHide = false;
    }

    public override void Hide()
    {
        animation.enabled = false;
        foreach (AnimationState state in animation)
        {
            state.speed = 0f;
        }

        gameObject.layer = 2;
        SetManagerScript(false);

        Sprite[] sprites = GetComponentsInChildren<Sprite>();

        foreach (Sprite mSprite in sprites)
        {
            mSprite.Hide(true);
            mSprite.enabled = false;
            if (mSprite.collider)
            {
                mSprite.collider.enabled = false;
                mSprite.gameObject.layer = 2;
            }
        }

        Transform[] meshList = GetComponentsInChildren<Transform>();

        foreach (Transform mesh in meshList)
        {
            if (mesh.collider)
            {
                mesh.collider.enabled = false;
                mesh.gameObject.layer = 2;
            }
        }
        m_bHide = true;
    }

    public override IEnumerator DeadZombie(bool bHeadShot, bool bComboShot = false)
    {
        // Putting the object and its first child on layer 2 stops further raycast hits during the
        // death animation.
        gameObject.layer = 2;
        if (0 < transform.GetChildCount())
            transform.GetChild(0).gameObject.layer = 2;
        
        animation.Stop();
        if(bHeadShot)
        {
            animation.Play(m_strAniHeadShotDie);
        }else{
            // The upper bound of the int overload is exclusive, so the index stays within
            // m_strAniDie.
            int iRandDie = Random.RandomRange(0, m_strAniDie.Length);
            animation.Play(m_strAniDie[iRandDie]);
        }
        
        // The manager is notified 0.1 seconds in and the object is destroyed one second later, so
        // the death animation has about 1.1 seconds to play.
        yield return new WaitForSeconds(0.1f);
        m_sZombieManager.ZombieDead(bHeadShot, bComboShot);
        
        yield return new WaitForSeconds(1.0f);
        
        GameObject.Destroy(gameObject);
    }
}

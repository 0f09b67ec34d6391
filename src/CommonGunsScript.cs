/*
 * Base class of empty virtual hooks for guns, so a subclass overrides the actions it handles and
 * calls to the rest do nothing; GunAnimationScript finds it on its parent and forwards
 * DefaultAnimation to it.
 */
using UnityEngine;

public class CommonGunsScript : MonoBehaviour
{

    // Use this for initialization
    public virtual void Start()
    {
    }

    // Update is called once per frame
    public virtual void Update()
    {
    }

    public virtual void StartFire(FireRateMode eFireMode)
    {
    }
    
    public virtual void EndFire()
    {
    }

    public virtual void Reload()
    {
    }

    public virtual void DefaultAnimation()
    {
    }

    public virtual void Damage(float fDamage, Vector3 vPos, ZOMBIEGROUP eZombie)
    {
    }
    
    public virtual void SetEffectDamage(bool bEffect)
    {
    }
    
    public virtual void SetBerserk(BERSERK_MODE eBerserk, float fDamage, float fRate)
    {
    }
}

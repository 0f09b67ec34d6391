/*
 * An item carrier that sweeps along x between -0.75 and 0.75 at one unit per second, reversing at
 * each edge. The first Damage call plays a random death clip, releases the carried item at the
 * carrier's position, enables the item with SetScript, and destroys the carrier one second later.
 */
using UnityEngine;

public class ZombieSupplyScript : MonoBehaviour 
{
    private int m_iDir;
    public string[] m_strAniDie;
    private bool m_bDamage;
    public GameObject m_gItem;

    void Start () 
    {
        m_bDamage = false;
        m_iDir = -1;
        animation.Play("Zombie_bat_item");
    }

    void Destroy()
    {
        Damage();
    }

    void Damage()
    {
        if(m_bDamage)
            return;

        m_bDamage = true;

        int iRand = Random.RandomRange(0, m_strAniDie.Length);
        animation.Play(m_strAniDie[iRand]);

        m_gItem.transform.parent = null;
        m_gItem.transform.position = transform.position;
        m_gItem.SendMessage("SetScript", true);

        Destroy(gameObject, 1.0f);
    }

    void SideMove()
    {
        Vector3 vPos = transform.position;
        vPos.x += m_iDir * Time.deltaTime;
        if(-0.75f > vPos.x)
        {
            vPos.x = -0.75f;
            m_iDir *= -1;
        }
        else if(0.75f < vPos.x)
        {
            vPos.x = 0.75f;
            m_iDir *= -1;
        }

        transform.position = vPos;
    }

    void Update () 
    {
        if(m_bDamage == true)
            return;

        SideMove();
    }
}

/*
 * A test variant that skips the base activation flow. Start only resets movement and attack state,
 * and Update reapplies each listed sprite's own colour every frame and attacks after movement
 * ends, without checking the on, hidden or fade-in state.
 */
using UnityEngine;

public class ZombieTestScript : ZombieScript
{
    public Sprite[] m_arrColorTransFrom;

    public override void Start()
    {
        m_bMoveEnd = false;
        m_fTime = 0.0f;
        m_bAppearance = true;

        SItem stItem = GameManager.instance.ItemData[(int)ITEM.ITEM_IRON_BULLET];
        m_bIronBullet = stItem.Equip;
        m_fWaitTimeAttack = 0.0f;
    }

    public override void Update()
    {
        m_fTime += Time.deltaTime;
        for(int i = 0; i < m_arrColorTransFrom.Length; i++)
        {
            m_arrColorTransFrom[i].SetColor(m_arrColorTransFrom[i].color);
        }

        if(m_bMoveEnd)
            Attack();
    }
}

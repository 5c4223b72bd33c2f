// Stand-in for the minimap asset's bl_MiniMap: only the target the minimap follows.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
    public GameObject m_Target;
}

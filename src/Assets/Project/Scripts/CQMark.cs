using UnityEngine;

// The garage's question-mark model (GCarController._QMarkRotation); its turning is Testrotation's (_IsQMark).
public class CQMark : MonoBehaviour
{
}

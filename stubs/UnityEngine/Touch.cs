// Stand-in for Unity's Touch: one finger on the screen (the example sets them through Host.Touches).
namespace UnityEngine
{
    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }
}

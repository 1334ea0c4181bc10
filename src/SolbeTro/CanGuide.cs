namespace SolbeTro
{
    /// <summary>
    /// Whether the tutorial may show a hint now; what must not be interrupted clears canGuide.
    /// </summary>
    public class CanGuide : SingletonMonoBehaviour<CanGuide>
    {
        public bool canGuide = true;
    }
}

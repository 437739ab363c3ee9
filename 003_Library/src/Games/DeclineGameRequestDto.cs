/*
 * Request body for a decline call, carrying only the reason text.
 */
namespace Library.Games
{
    public sealed class DeclineGameRequestDto
    {
        public string Reason { get; set; }
    }
}

/*
 * Plain result carrying a success flag and an accompanying message.
 */
namespace Library.Common
{
    public class CyretixResponseDto
    {
        public bool IsSuccess { get; set; }

        public string Message { get; set; }
    }
}

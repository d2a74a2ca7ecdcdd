// Stand-in for Unity's WWW: an HTTP GET of url, made when text is first read (the game's one use is a time server
// on the network path, which the stand-in game never takes). Yielded in a coroutine it waits one frame.
using System.Net.Http;

namespace UnityEngine
{
    public class WWW
    {
        private static readonly HttpClient _Client = new HttpClient();
        private readonly string _Url;
        private string _Text;

        public WWW(string url) { _Url = url; }

        public string text
        {
            get
            {
                if (_Text == null)
                    _Text = _Client.GetStringAsync(_Url).GetAwaiter().GetResult();
                return _Text;
            }
        }
    }
}

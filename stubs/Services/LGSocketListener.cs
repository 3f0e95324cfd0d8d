// Stand-in for LGSocketListener, the LINE Game socket library's listener base that the game's socket
// listeners derive from. The game only derives from it; it holds nothing.
public class LGSocketListener
{
}

/*
 * An empty class that declares no members, state or behaviour.
 */
namespace Video_Player.Controls
{
    class Cont
    {
    }
}

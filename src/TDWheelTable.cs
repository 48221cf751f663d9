using Ixberex;

namespace SydaTia.Game
{
}

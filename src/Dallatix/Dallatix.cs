/*
 * Declares a parameterless delegate type that returns an int.
 */
using System.Windows.Forms;

namespace Dallatix
{
    delegate int IntAction();
}

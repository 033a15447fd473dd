// Stand-in for Tacticsoft's table view cell (Tacticsoft.TableViewCell): the base of a row of a table view.
using UnityEngine;

namespace Tacticsoft
{
    public class TableViewCell : MonoBehaviour
    {
    }
}

// Stand-in for Data Bind for Unity (Slash.Unity.DataBind.Core.Data): Context, the base class of the
// screens' data contexts; the binding itself is the host's part.
namespace Slash.Unity.DataBind.Core.Data
{
    public class Context
    {
    }
}

// Stand-in for the billing plug-in's manager: no init is under way, so both flags stay false unless a
// test sets them.
public class PayBuildPayManage
{
    public static PayBuildPayManage Instance = new PayBuildPayManage();

    public bool isIniting;
    public bool isInitCallBacked;
}

namespace LanroMex.Models
{
    public class Approvalstatus
    {
    }
}

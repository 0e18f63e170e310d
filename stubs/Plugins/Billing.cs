// Stand-in for the billing plug-in's listener. No purchase is ever made here: the flags that a purchase
// would raise stay false unless another part of the game raises them (onlineCode raises energyUpdated).
public class GoogleIABEventListener
{
    public static bool noADS;
    public static bool energyUpdated;
    public static bool helpsUpdated;
}

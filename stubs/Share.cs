// Stand-in for the share plugin: the menu only holds a reference to it.
public class Share
{
}

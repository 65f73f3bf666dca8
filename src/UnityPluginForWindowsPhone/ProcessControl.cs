/*
 * Bundles an integer id with its own copy of the argument array. Later changes to the caller's
 * array don't show here, but the argument objects themselves are shared.
 */
namespace UnityPluginForWindowsPhone
{
    public class ProcessControl
    {
        public int id;

        public object[] args;

        public ProcessControl(int id, params object[] args)
        {
            this.id = id;
            this.args = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                this.args[i] = args[i];
            }
        }
    }
}

/*
 * Carries invite ids together with a name, level, vip and money. The constructor takes money
 * third, before name, which differs from the field order. Player holds one of these in syninvite.
 */
namespace UnityPluginForWindowsPhone
{
    public class SynFriendInvite
    {
        public int idinvite;

        public int simpleid;

        public string name;

        public long level;

        public long vip;

        public long money;

        public SynFriendInvite(int idinvite, int simpleid, long money, string name, long level, long vip)
        {
            this.idinvite = idinvite;
            this.simpleid = simpleid;
            this.money = money;
            this.name = name;
            this.level = level;
            this.vip = vip;
        }
    }
}

/*
 * Describes one entry with a string id, a count, an icon, a name, and money and jewel amounts. The
 * constructor's num parameter fills number, and money and jewel come last.
 */
namespace UnityPluginForWindowsPhone
{
    public class ThanhTich
    {
        public string id;

        public int number;

        public long money;

        public long jewel;

        public string icon;

        public string name;

        public ThanhTich(string id, int num, string icon, string name, long money, long jewel)
        {
            this.id = id;
            this.number = num;
            this.icon = icon;
            this.name = name;
            this.money = money;
            this.jewel = jewel;
        }
    }
}

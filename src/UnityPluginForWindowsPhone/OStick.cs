/*
 * Describes one stick entry: id, name, image, two long prices (money, jewel), three int stats and
 * a level. The constructor takes the stats as the short parameters sm, dd and dx and stores them
 * into sucmanh, duongdan and doxoay.
 */
namespace UnityPluginForWindowsPhone
{
    public class OStick
    {
        public int id;

        public string name;

        public string image;

        public long money;

        public long jewel;

        public long moneysale;

        public long jewelsale;

        public int sucmanh;

        public int duongdan;

        public int doxoay;

        public int level;

        public OStick(int id, string name, long money, long jewel, string image, int sm, int dd, int dx, int lv)
        {
            this.id = id;
            this.name = name;
            this.money = money;
            this.jewel = jewel;
            this.image = image;
            this.sucmanh = sm;
            this.duongdan = dd;
            this.doxoay = dx;
            this.level = lv;
            // moneysale and jewelsale are not constructor parameters, so they start at zero and
            // must be assigned afterwards.
            this.moneysale = 0L;
            this.jewelsale = 0L;
        }
    }
}

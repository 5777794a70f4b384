/*
 * A plain id, keyname and title record, used both as a key and as an item in the right filter
 * dictionary.
 */
namespace DorvaRo
{
    //右侧筛选的数据
    public class RightFilterData
    {
        public string id;
        public string keyname;
        public string title;
    }
}

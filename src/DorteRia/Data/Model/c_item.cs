/*
 * Builds one item record from string fields: item_name, price and price_type are kept as given,
 * while unlock_level, index and leftCount go through int.Parse, which throws on null or
 * non-numeric text.
 */
using UnityEngine;
using DorteRia.Global;

namespace DorteRia.Data.Model
{
    public class c_item
    {
        public string item_name;
        public string price;
        public string price_type;
        public int unlock_level;
        public int index;
        public int leftCount;

        public c_item(string _item_name, string _price, string _price_type, string _unlock_level, string _index, string _leftCount)
        {
            this.item_name = _item_name;
            this.price = _price;
            this.price_type = _price_type;
            this.unlock_level = int.Parse(_unlock_level);
            this.index = int.Parse(_index);
            this.leftCount = int.Parse(_leftCount);
        }
    }
}

/*
 * A serializable record that pairs a desk's GUID with its saved data. It can be tied to a live
 * desk form, whose state it pulls on each read of Data.
 */
using System;
using System.Collections;

namespace SoftDesk
{
    [Serializable()]
    public class DeskHandlerHelper
    {
        [NonSerialized()]
        public SoftDeskForm Form = null;
        private readonly string myGUID;
        public string GUID
        {
            get { return myGUID; }
        }
        /// <summary>
        /// Name reads Form.Text, so it throws NullReferenceException while Form is null, as it is
        /// after deserialization.
        /// </summary>
        public string Name
        {
            get { return Form.Text; }
        }
        private ArrayList myData;
        public ArrayList Data
        {
            get
            {
                // A live Form replaces the cached data on every read. Only this cached field is
                // serialized, so it holds whatever was last read or set.
                if (Form != null)
                    myData = Form.Save();
                return myData;
            }
            set
            {
                myData = value;
            }
        }
        public DeskHandlerHelper(string GUID, ArrayList Data)
        {
            myGUID = GUID;
            myData = Data;
        }
    }
}

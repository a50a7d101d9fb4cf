namespace Calsaria.Mts.App
{
    /// <summary>
    /// A text shown in a list (Key) with the value it stands for (Value); list controls bind to
    /// the two properties by name.
    /// </summary>
    public class CKeyValuePair
    {
        public CKeyValuePair(string strKey, object objValue)
        {
            Key = strKey;
            Value = objValue;
        }

        public string Key { get; set; }

        public object Value { get; set; }

        public override string ToString()
        {
            return Key;
        }
    }
}

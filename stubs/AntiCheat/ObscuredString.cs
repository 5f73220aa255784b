// Stand-in for CodeStage.AntiCheat.ObscuredTypes.ObscuredString (Anti-Cheat Toolkit): holds a plain string.
namespace CodeStage.AntiCheat.ObscuredTypes
{
    public class ObscuredString
    {
        /// <summary>
        /// Unencrypted here, unlike the toolkit, which encrypts it in memory.
        /// </summary>
        string value;

        public static implicit operator ObscuredString(string value)
        {
            return value == null ? null : new ObscuredString { value = value };
        }

        public static implicit operator string(ObscuredString v)
        {
            return v == null ? null : v.value;
        }

        public override string ToString()
        {
            return value;
        }
    }
}

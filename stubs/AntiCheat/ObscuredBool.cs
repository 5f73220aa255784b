// Stand-in for CodeStage.AntiCheat.ObscuredTypes.ObscuredBool (Anti-Cheat Toolkit): holds a plain bool.
namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredBool
    {
        /// <summary>
        /// Unencrypted here, unlike the toolkit, which encrypts it in memory.
        /// </summary>
        bool value;

        public static implicit operator ObscuredBool(bool value)
        {
            return new ObscuredBool { value = value };
        }

        public static implicit operator bool(ObscuredBool v)
        {
            return v.value;
        }

        public override string ToString()
        {
            return value.ToString();
        }
    }
}

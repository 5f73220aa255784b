// Stand-in for CodeStage.AntiCheat.ObscuredTypes.ObscuredInt (Anti-Cheat Toolkit): holds a plain int.
namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredInt
    {
        /// <summary>
        /// Unencrypted here, unlike the toolkit, which encrypts it in memory.
        /// </summary>
        int value;

        public static implicit operator ObscuredInt(int value)
        {
            return new ObscuredInt { value = value };
        }

        public static implicit operator int(ObscuredInt v)
        {
            return v.value;
        }

        public static ObscuredInt operator ++(ObscuredInt v)
        {
            return v.value + 1;
        }

        public static ObscuredInt operator --(ObscuredInt v)
        {
            return v.value - 1;
        }

        public override string ToString()
        {
            return value.ToString();
        }
    }
}

namespace Ultilities
{
    public static class SyncDataUtil
    {
        /// <summary>
        /// Caps of the crystal rewards; ItemManager raises each by one for VIP above 2.
        /// </summary>
        public static int[] maxValueCr = { 5, 10, 20 };

        /// <summary>
        /// The number of super wings.
        /// </summary>
        public const int MAX_WING = 5;
    }
}

namespace melnetra.xamarin.Droid.Common
{
    /// <summary>
    /// Menu tile data. Badge greater than zero shows the red counter; zero or less hides it.
    /// </summary>
    public class GridData
    {
        /// <summary>
        /// 圖片
        /// </summary>
        public int ImgSource { get; set; }
        /// <summary>
        /// 圖片文字
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 其他內容
        /// </summary>
        public string Content { get; set; }
        /// <summary>
        /// 背景顏色
        /// </summary>
        public string backgroudcolor { get; set; }
        /// <summary>
        /// 紅色徽章數值
        /// </summary>
        public int Badge { get; set; }
    }
}

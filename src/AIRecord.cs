using System;
using System.IO;

namespace VELROLIN
{
    /// <summary>
    /// 开启录制模式，将AI采集到的中间数据保存到当前文件夹下的文件中，
    /// 供log等应用模块 分享数据
    /// </summary>
    public sealed class AIRecord
    {
        /// <summary>
        /// Gets or sets file path to which data is saved.
        /// </summary>
        public String FilePath { get; set; }

        /// <summary>
        /// Gets default file format to which data is saved.
        /// </summary>
        public FileFormat FileFormat { get; }

        /// <summary>
        /// Gets or sets the record mode.
        /// </summary>
        public RecordMode Mode { get; set; }

        /// <summary>
        /// Gets or seb recording time length (secends).
        /// </summary>
        public double Length { get; set; }

        internal AIRecord()
        {
            // The default file name comes from the current directory and the construction time, so
            // tasks created in the same second share one file.
            FilePath = Path.Combine(Environment.CurrentDirectory, DateTime.Now.ToString(@"yyyy-MM-dd_HHmmss") + ".bin");
            FileFormat = FileFormat.Bin;
            Mode = RecordMode.Finite;
            // Length is in seconds. It sets the finite record length as rate times Length points.
            Length = 1;
        }

    }
}

/*
 * Holds a snapshot of one file's metadata with private setters, so once constructed only Update
 * can change it, and only the size and last write time. Update merges newer values from another
 * entry with the same name.
 */
using System;

namespace Valreren.Domain.DataInterChange.RDCclient
{
    /// <summary>
    /// UsbDescriptionをなくした、ファイル情報のみ即するクラス
    /// </summary>
    public class FileData
    {
        /// <summary>
        /// ディレクトリかどうか
        /// </summary>
        public bool IsDirectory { private set; get; }
        /// <summary>
        /// ReadOnlyかどうか
        /// </summary>
        public bool IsReadOnly { private set; get; }
        /// <summary>
        /// ファイルが作られた時間
        /// </summary>
        public DateTime CreateTime { private set; get; }
        /// <summary>
        /// ファイルのアクセス時間
        /// </summary>
        public DateTime LastAccessTime { private set; get; }
        /// <summary>
        /// ファイルの書き込み時間 
        /// </summary>
        public DateTime LastWriteTime { private set; get; }
        /// <summary>
        /// ファイルサイズ
        /// </summary>
        public long FileSize { private set; get; }
        /// <summary>
        /// ファイル名
        /// </summary>
        public string FileName { private set; get; }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FileData(bool isDirectory,bool isReadOnly,
        DateTime createTime,DateTime lastAccessTime,DateTime lastWriteTime,
        long fileSize,string fileName)
        {
            // No argument is checked here; Update later calls Equals on FileName, so a null
            // fileName makes it throw.
            IsDirectory = isDirectory;
            IsReadOnly = isReadOnly;
            CreateTime = createTime;
            LastAccessTime = lastAccessTime;
            LastWriteTime = lastWriteTime;
            FileSize = fileSize;
            FileName = fileName;
        }
        /// <summary>
        /// ダミーファイル情報をもとに、情報を更新する
        /// </summary>
        /// <param name="source">比較するファイル情報</param>
        /// <returns>変更があった場合はtrue、なかった場合はfalse</returns>
        public bool Update(FileData source)
        {
            bool isUpdated = false;

            // Ordinal, case-sensitive comparison: "a.TXT" against "a.txt" returns false without
            // copying anything.
            if (FileName.Equals(source.FileName) == false)
            {
                return false;
            }

            // Example: size 100 here and 120 in source gives FileSize 120 and a result of true.
            if (FileSize != source.FileSize)
            {
                FileSize = source.FileSize;
                isUpdated = true;
            }

            // DateTime.Compare looks only at ticks, so equal times with different Kind count as
            // unchanged.
            if (DateTime.Compare(LastWriteTime, source.LastWriteTime) != 0)
            {
                LastWriteTime = source.LastWriteTime;
                isUpdated = true;
            }

            // Directory, read-only, creation and access fields are never touched, so changes to
            // them report false.
            return isUpdated;
        }
    }
}

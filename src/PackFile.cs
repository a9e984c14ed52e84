using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using DirectoriesManager;

namespace Pages
{
    /// <summary>
    /// What a list page's file in the pack holds: its items and their checked marks.
    /// </summary>
    public interface IPackData
    {
        IList Items { get; }
        List<int> Checked { get; set; }
        TypeChecked TypeChecked { get; set; }
    }

    [XmlRoot("Pack")]
    public class PackData<T> : IPackData
    {
        public List<T> Items = new List<T>();
        public List<int> Checked = new List<int>();
        public TypeChecked TypeChecked = TypeChecked.CheckAll;

        IList IPackData.Items { get { return Items; } }
        List<int> IPackData.Checked { get { return Checked; } set { Checked = value; } }
        TypeChecked IPackData.TypeChecked { get { return TypeChecked; } set { TypeChecked = value; } }
    }

    /// <summary>
    /// The items of a page that is not read from a file of its own, all checked.
    /// </summary>
    internal class ReadData : IPackData
    {
        public IList Items { get; set; }
        public List<int> Checked { get; set; }
        public TypeChecked TypeChecked { get; set; }
    }

    /// <summary>
    /// Reads and writes the pack: each list page's items are kept in &lt;pack&gt;/&lt;eType&gt;.xml.
    /// </summary>
    public static class PackFile
    {
        /// <summary>
        /// The item type of each list page; the start fills it.
        /// </summary>
        public static readonly Dictionary<GlobalTypes.eType, Type> ItemTypes = new Dictionary<GlobalTypes.eType, Type>();

        /// <summary>
        /// The pages whose items are not kept in a file of their own, with how to read them.
        /// </summary>
        public static readonly Dictionary<GlobalTypes.eType, Func<IList>> Readers = new Dictionary<GlobalTypes.eType, Func<IList>>();

        public static FileInfo FileOf(GlobalTypes.eType type)
        {
            return new FileInfo(Path.Combine(DirManager.Instance.WorkingDir.FullName, type + ".xml"));
        }

        /// <summary>
        /// The items of the type in the pack; none when the pack has no file for it.
        /// </summary>
        public static IPackData Read(GlobalTypes.eType type)
        {
            Func<IList> reader;
            if (Readers.TryGetValue(type, out reader))
                return new ReadData { Items = reader() };

            var file = FileOf(type);
            if (!file.Exists)
                return (IPackData)Activator.CreateInstance(typeof(PackData<>).MakeGenericType(ItemTypes[type]));
            using (var stream = file.OpenRead())
                return (IPackData)Serializer(type).Deserialize(stream);
        }

        public static void Write(GlobalTypes.eType type, IList items, IList<int> chkItems, TypeChecked typeChk)
        {
            var data = (IPackData)Activator.CreateInstance(typeof(PackData<>).MakeGenericType(ItemTypes[type]));
            foreach (var item in items)
                data.Items.Add(item);
            data.Checked = new List<int>(chkItems ?? new int[0]);
            data.TypeChecked = typeChk;
            using (var stream = FileOf(type).Create())
                Serializer(type).Serialize(stream, data);
        }

        private static XmlSerializer Serializer(GlobalTypes.eType type)
        {
            return new XmlSerializer(typeof(PackData<>).MakeGenericType(ItemTypes[type]));
        }
    }
}

// Stand-in for SQLiteNetExtensions (OneToMany/ForeignKey attributes, GetAllWithChildren, InsertWithChildren, UpdateWithChildren) as extension methods over sqlite-net-pcl.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using SQLite;
using SQLiteNetExtensions.Attributes;

namespace SQLiteNetExtensions.Attributes
{
    [Flags]
    public enum CascadeOperation { None = 0, CascadeRead = 1, CascadeInsert = 2, CascadeDelete = 4, All = CascadeRead | CascadeInsert | CascadeDelete }

    /// <summary>Relationship properties are not columns (sqlite-net ignores them).</summary>
    public abstract class RelationshipAttribute : IgnoreAttribute
    {
        protected RelationshipAttribute(string foreignKey, string inverseForeignKey, string inverseProperty)
        { ForeignKey = foreignKey; InverseForeignKey = inverseForeignKey; InverseProperty = inverseProperty; }
        public string ForeignKey { get; }
        public string InverseForeignKey { get; }
        public string InverseProperty { get; }
        public CascadeOperation CascadeOperations { get; set; }
        public bool ReadOnly { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class OneToManyAttribute : RelationshipAttribute
    {
        public OneToManyAttribute(string inverseForeignKey = null, string inverseProperty = null) : base(null, inverseForeignKey, inverseProperty) { }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class ForeignKeyAttribute : IndexedAttribute
    {
        public ForeignKeyAttribute(Type foreignType) { ForeignType = foreignType; }
        public Type ForeignType { get; }
    }
}

namespace SQLiteNetExtensions.Extensions
{
    static class Relations
    {
        /// <summary>One-to-many properties of a type: (list property, child type, child's foreign key property).</summary>
        internal static IEnumerable<(PropertyInfo list, Type child, PropertyInfo fk, OneToManyAttribute attr)> OneToMany(Type parent)
        {
            foreach (var p in parent.GetRuntimeProperties())
            {
                var attr = p.GetCustomAttribute<OneToManyAttribute>(true);
                if (attr == null) continue;
                var child = p.PropertyType.IsArray ? p.PropertyType.GetElementType() : p.PropertyType.GenericTypeArguments.FirstOrDefault();
                if (child == null) continue;
                var fk = attr.InverseForeignKey != null ? child.GetRuntimeProperty(attr.InverseForeignKey)
                    : child.GetRuntimeProperties().FirstOrDefault(c => c.GetCustomAttribute<ForeignKeyAttribute>(true)?.ForeignType == parent);
                if (fk != null) yield return (p, child, fk, attr);
            }
        }

        internal static object Pk(SQLiteConnection conn, object o) => conn.GetMapping(o.GetType()).PK?.GetValue(o);

        internal static bool IsNew(SQLiteConnection conn, object o)
        {
            var pk = conn.GetMapping(o.GetType()).PK;
            var v = pk?.GetValue(o);
            return v == null || (pk.IsAutoInc && Convert.ToInt64(v) == 0);
        }

        internal static List<object> Children(SQLiteConnection conn, Type child, PropertyInfo fk, object key)
        {
            var map = conn.GetMapping(child);
            var col = map.Columns.First(c => c.PropertyName == fk.Name).Name;
            return conn.Query(map, $"select * from \"{map.TableName}\" where \"{col}\" = ?", key);
        }

        internal static void Load(SQLiteConnection conn, object parent)
        {
            var key = Pk(conn, parent);
            foreach (var (list, child, fk, _) in OneToMany(parent.GetType()))
            {
                var rows = Children(conn, child, fk, key);
                if (list.PropertyType.IsArray)
                {
                    var arr = Array.CreateInstance(child, rows.Count);
                    for (int i = 0; i < rows.Count; i++) arr.SetValue(rows[i], i);
                    list.SetValue(parent, arr);
                }
                else
                {
                    var l = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(child));
                    foreach (var r in rows) l.Add(r);
                    list.SetValue(parent, l);
                }
            }
        }

        /// <summary>Points each child at the parent, stores new children and updates known ones; children no longer listed are deleted.</summary>
        internal static void Save(SQLiteConnection conn, object parent, bool recursive)
        {
            var key = Pk(conn, parent);
            foreach (var (list, child, fk, attr) in OneToMany(parent.GetType()))
            {
                var items = ((IEnumerable)list.GetValue(parent))?.Cast<object>().Where(o => o != null).ToList() ?? new List<object>();
                foreach (var item in items)
                {
                    fk.SetValue(item, Convert.ChangeType(key, Nullable.GetUnderlyingType(fk.PropertyType) ?? fk.PropertyType));
                    if (IsNew(conn, item)) { conn.Insert(item); if (recursive) Save(conn, item, true); }
                    else { if (conn.Update(item) == 0) conn.Insert(item); if (recursive) Save(conn, item, true); }
                }
                var keep = new HashSet<object>(items.Select(i => Pk(conn, i)));
                foreach (var stale in Children(conn, child, fk, key).Where(c => !keep.Contains(Pk(conn, c)))) conn.Delete(stale);
            }
        }
    }

    public static class ReadOperations
    {
        public static List<T> GetAllWithChildren<T>(this SQLiteConnection conn, Expression<Func<T, bool>> filter = null, bool recursive = false) where T : new()
        {
            var q = conn.Table<T>();
            var list = (filter == null ? q : q.Where(filter)).ToList();
            foreach (var e in list) Relations.Load(conn, e);
            return list;
        }
    }

    public static class WriteOperations
    {
        public static void InsertWithChildren(this SQLiteConnection conn, object element, bool recursive = false)
        {
            conn.RunInTransaction(() => { conn.Insert(element); Relations.Save(conn, element, recursive); });
        }

        public static void UpdateWithChildren(this SQLiteConnection conn, object element)
        {
            conn.RunInTransaction(() => { conn.Update(element); Relations.Save(conn, element, false); });
        }
    }
}

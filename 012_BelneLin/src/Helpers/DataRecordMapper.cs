/*
 * Maps one data record row onto a newly built entity object by generating IL at run time. Map
 * first creates the entity through an emitted call to its parameterless constructor, then fetches
 * or builds a mapper delegate, cached per entity type and column schema string, and runs it on the
 * record and entity. For each settable property not marked NotMapped whose name equals a column
 * name, the mapper emits a try/catch block: it finds the column, skips DBNull, converts the boxed
 * value and calls the setter, and it writes any failure to Debug output. Cast, CastEnum and
 * ConvertType choose the conversion IL once, when the mapper is generated. DebugPrint builds a
 * text report of how columns line up with properties.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Text;
using BelneLin.Extensions;
using BelneLin.Reflection;
using static BelneLin.Reflection.Memoizer;

namespace BelneLin.Helpers
{
	public static class DataRecordMapper
	{
		/// <summary>
		/// Every constructor delegate used by this class is obtained through this function, which
		/// wraps Internal.CreateEntityDelegate with the imported ConcurrentMemoize helper.
		/// </summary>
		readonly static Func<Type, Func<object>> m_memoFuncGetCreateEntityDelegate = ConcurrentMemoize<Type, Func<object>>(Internal.CreateEntityDelegate);
		readonly static ConcurrentDictionary<Type, Action<IDataRecord, object>> m_cacheDelegate = new ConcurrentDictionary<Type, Action<IDataRecord, object>>();
		/// <summary>
		/// The key pairs the entity type with the schema string, so two queries returning the same
		/// column names and field types share one generated mapper.
		/// </summary>
		readonly static ConcurrentDictionary<(Type, string), Action<IDataRecord, object>> m_cacheMapperBySchema = new ConcurrentDictionary<(Type, string), Action<IDataRecord, object>>();

		/// <summary>
		/// Builds a key from each column's name and field type in ordinal order, e.g. columns Id
		/// (int) and Name (string) give "Id:System.Int32;Name:System.String"; a record with zero
		/// fields gives the empty string.
		/// </summary>
		static string GetSchemaKey(IDataRecord dataRecord)
			=> string.Join(";", Enumerable.Range(0, dataRecord.FieldCount).Select(i => dataRecord.GetName(i) + ":" + dataRecord.GetFieldType(i).FullName));

		static Func<object> GetCreateEntityDelegate(Type entityType) => m_memoFuncGetCreateEntityDelegate(entityType);
		/// <summary>
		/// The returned lambda looks the delegate up again on each call and casts the created
		/// object to TEntity.
		/// </summary>
		static Func<TEntity> GetCreateEntityDelegate<TEntity>() => () => (TEntity)GetCreateEntityDelegate(typeof(TEntity))();

		static Action<IDataRecord, object> GetMapperDelegate(Type entityType, IDataRecord dataRecord)
			=> m_cacheMapperBySchema.GetOrAdd((entityType, GetSchemaKey(dataRecord)), (key) => Internal.CreateEntityMapper(entityType, dataRecord));
		static Action<IDataRecord, object> GetMapperDelegate<TEntity>(IDataRecord dataRecord)
			=> GetMapperDelegate(typeof(TEntity), dataRecord);

		/// <summary>
		/// The entity is built before the mapper runs, so any column that is DBNull or fails to
		/// convert leaves that property at the value the constructor gave it.
		/// </summary>
		public static TEntity Map<TEntity>(IDataRecord dataRecord)
		{
			TEntity entity = GetCreateEntityDelegate<TEntity>()();

			GetMapperDelegate<TEntity>(dataRecord)(dataRecord, entity);

			return entity;
		}

		private static class Internal
		{
			static readonly Dictionary<Type, OpCode> m_opCodesByType = new Dictionary<Type, OpCode>
			{
				{ typeof(sbyte), OpCodes.Conv_I1 },
				{ typeof(byte), OpCodes.Conv_U1 },
				{ typeof(short), OpCodes.Conv_I2 },
				{ typeof(ushort), OpCodes.Conv_U2 },
				{ typeof(int), OpCodes.Conv_I4 },
				{ typeof(uint), OpCodes.Conv_U4 },
				{ typeof(long), OpCodes.Conv_I8 },
				{ typeof(ulong), OpCodes.Conv_U8 },
			};

			/// <summary>
			/// Dynamically create a Delegate which can be used to create a 
			/// task entity of the specific type.
			/// </summary>
			public static Func<object> CreateEntityDelegate(Type entityType)
			{
				// Passing true for restrictedSkipVisibility lets the emitted code skip JIT
				// visibility checks on the member it calls.
				DynamicMethod createEntityMethod = new DynamicMethod("CreateInstance", entityType, Type.EmptyTypes, true);

				ILGenerator il = createEntityMethod.GetILGenerator();

				// GetConstructor with Type.EmptyTypes looks only for a public parameterless
				// constructor; without one, Emit receives null and generation fails.
				il.Emit(OpCodes.Newobj, entityType.GetConstructor(Type.EmptyTypes));
				il.Emit(OpCodes.Ret);
				return (Func<object>)createEntityMethod.CreateDelegate(typeof(Func<object>));
			}

			public static Action<IDataRecord, object> CreateEntityMapper(Type entityType, IDataRecord dataRecord)
			{
				// Non-public instance properties are included, so private setters can be filled
				// too.
				ReadOnlyCollection<FastPropertyInfo> fastTypeProperties = entityType.GetFastType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				var properties = fastTypeProperties
					.Where(i => i.GetCustomAttribute<NotMappedAttribute>() == null && i.SetMethod != null);

				// Enumerable.Join matches column names to property names with case-sensitive
				// equality; columns without a property and properties without a column are
				// dropped.
				var links =
					Enumerable.Range(0, dataRecord.FieldCount)
						.Select(i => (i, Name: dataRecord.GetName(i)))
						.Join(properties, l => l.Name, r => r.Name, (l, r) => (Name: l.Name, i: l.i, PropertyInfo: r))
						.Select(p =>
						(
							Source: p.PropertyInfo,
							Target: !p.PropertyInfo.PropertyType.IsNullableValueType()
								? p.PropertyInfo.PropertyType
								: p.PropertyInfo.PropertyType.SlowType.UnderlyingSystemType.GetField("value", BindingFlags.NonPublic | BindingFlags.Instance).FieldType.GetFastType(),
							Name: p.Name,
							TargetType: dataRecord.GetFieldType(p.i).GetFastType()
						));

				// One method handles all matched columns in sequence, with signature (IDataRecord
				// record, object entity) and a void return.
				var dm = new DynamicMethod("GeneratedMapperMethod", null, new Type[] { typeof(IDataRecord), typeof(object) }, true);
				ILGenerator il = dm.GetILGenerator();

				foreach ((var Source, var Target, var Name, var TargetType) in links)
				{
					var propertyInfo = Source;
					var targetType = Target;
					var columnName = Name;

					var sourceType = TargetType;

					// Each call appends a self-contained try/catch block, so a failing column does
					// not stop the remaining ones.
					CreateFieldMap(entityType, il, propertyInfo, targetType, sourceType, columnName);
				}

				il.Emit(OpCodes.Ret);
				return (Action<IDataRecord, object>)dm.CreateDelegate(typeof(Action<IDataRecord, object>));
			}

			private static void CreateFieldMap(Type entityType, ILGenerator il, FastPropertyInfo propertyInfo, FastType targetType, FastType sourceType, string columnName)
			{
				// The check runs at generation time, so one matched byte[] property makes building
				// the whole mapper throw.
				if (targetType.SlowType == typeof(byte[]))
				{
					throw new NotSupportedException("CreateFieldMap - byte[] properties are not supported.");
				}


				Label isNullLabel = il.DefineLabel();
				Label nextLabel = il.DefineLabel();


				// A new local is declared for each field to hold the ordinal found for that
				// column.
				LocalBuilder tmpLocalInt = il.DeclareLocal(typeof(int));


				il.BeginExceptionBlock();


				// DataRecord.GetOrdinal(Name) ==>
				il.Emit(OpCodes.Ldarg_0);

				il.Emit(OpCodes.Ldstr, columnName);

				// The ordinal is looked up by name on every call, not fixed when the mapper is
				// built.
				il.Emit(OpCodes.Callvirt, typeof(IDataRecord).GetMethod("GetOrdinal"));
				il.Emit(OpCodes.Stloc, tmpLocalInt);


				// Is DBNull ==> then skip
				il.Emit(OpCodes.Ldarg_0);

				il.Emit(OpCodes.Ldloc, tmpLocalInt);

				il.Emit(OpCodes.Callvirt, typeof(IDataRecord).GetMethod("IsDBNull"));

				// For DBNull the branch jumps past the setter, so the property keeps its current
				// value.
				il.Emit(OpCodes.Brtrue, isNullLabel);

				il.Emit(OpCodes.Ldarg_1);
				// Isinst gives null when the object is not of the entity type; the setter call
				// then throws, and the catch below handles it.
				il.Emit(OpCodes.Isinst, entityType);


				il.Emit(OpCodes.Ldarg_0);
				il.Emit(OpCodes.Ldloc, tmpLocalInt);
				il.Emit(OpCodes.Callvirt, typeof(IDataRecord).GetMethod("GetValue"));


				// ==> as/cast value
				Cast(il, propertyInfo, targetType, sourceType);

				il.Emit(OpCodes.Callvirt, propertyInfo.SetMethod);
				il.Emit(OpCodes.Br, nextLabel);
				il.MarkLabel(isNullLabel);


				// The type name shown in the message gets a "?" suffix for nullable properties,
				// e.g. "Int32?".
				string str = propertyInfo.PropertyType.IsNullableValueType()
					? targetType.Name + "?"
					: targetType.Name;


				il.MarkLabel(nextLabel);

				il.BeginCatchBlock(typeof(Exception));
				// The message text is fixed at generation time and names the column's field type,
				// not the actual value.
				il.Emit(OpCodes.Ldstr, "EXCEPTION: Failed to set property " + propertyInfo.Name + " of type " + str + ", VALUE is " + sourceType.Name);
				il.Emit(OpCodes.Call, typeof(Debug).GetMethod("WriteLine", new Type[] { typeof(string) }));

				il.EndExceptionBlock();
			}

			/// <summary>
			/// Same emitted block as the name-based overload, but the ordinal is baked in as a
			/// constant, so it fits only records with that exact column order.
			/// </summary>
			private static void CreateFieldMap(Type entityType, ILGenerator il, FastPropertyInfo propertyInfo, FastType targetType, FastType sourceType, int index)
			{
				if (targetType.SlowType == typeof(byte[]))
				{
					throw new NotSupportedException("CreateFieldMap - byte[] properties are not supported.");
				}


				Label isNullLabel = il.DefineLabel();
				Label nextLabel = il.DefineLabel();


				il.BeginExceptionBlock();


				// Is DBNull ==> then skip
				il.Emit(OpCodes.Ldarg_0);
				il.Emit(OpCodes.Ldc_I4, index);
				il.Emit(OpCodes.Callvirt, typeof(IDataRecord).GetMethod("IsDBNull"));
				il.Emit(OpCodes.Brtrue, isNullLabel);

				il.Emit(OpCodes.Ldarg_1);
				il.Emit(OpCodes.Isinst, entityType);


				il.Emit(OpCodes.Ldarg_0);
				il.Emit(OpCodes.Ldc_I4, index);
				il.Emit(OpCodes.Callvirt, typeof(IDataRecord).GetMethod("GetValue"));

				// ==> as/cast value
				Cast(il, propertyInfo, targetType, sourceType);



				il.Emit(OpCodes.Callvirt, propertyInfo.SetMethod);
				il.Emit(OpCodes.Br, nextLabel);
				il.MarkLabel(isNullLabel);


				string str = propertyInfo.PropertyType.IsNullableValueType()
					? targetType.Name + "?"
					: targetType.Name;


				il.MarkLabel(nextLabel);

				il.BeginCatchBlock(typeof(Exception));
				il.Emit(OpCodes.Ldstr, "EXCEPTION: Failed to set property " + propertyInfo.Name + " of type " + str + ", VALUE is " + sourceType.Name);
				il.Emit(OpCodes.Call, typeof(Debug).GetMethod("WriteLine", new Type[] { typeof(string) }));


				il.EndExceptionBlock();
			}

			/// <summary>
			/// Runs with the boxed value from GetValue on the stack and emits the IL that turns it
			/// into the setter's parameter type.
			/// </summary>
			static void Cast(ILGenerator il, FastPropertyInfo propertyInfo, FastType targetType, FastType sourceType)
			{
				if (propertyInfo.PropertyType.IsEnum)
				{
					CastEnum(il, propertyInfo, sourceType);
					return;
				}

				if (propertyInfo.PropertyType.IsValueType || propertyInfo.PropertyType.IsNullableValueType())
				{
					// An int column mapped to a bool or bool? property is converted by comparison;
					// for bool? the result is wrapped with the Nullable constructor.
					if (targetType.SlowType == typeof(bool) && sourceType.SlowType == typeof(int))
					{
						ConvertType(il, targetType.SlowType, sourceType.SlowType);
						if (propertyInfo.PropertyType.IsNullableValueType())
							il.Emit(OpCodes.Newobj, propertyInfo.PropertyType.SlowType.GetConstructor(new Type[] { targetType.SlowType }));
						return;
					}
					// Unbox.any requires the boxed value to match exactly, e.g. a long column into
					// an int property throws InvalidCastException at run time, which the emitted
					// catch logs.
					il.Emit(OpCodes.Unbox_Any, propertyInfo.PropertyType.SlowType);
					return;
				}

				// Any other reference-type property gets a castclass to its declared type.
				if (targetType.Name != "Object")
				{
					il.Emit(OpCodes.Castclass, propertyInfo.PropertyType.SlowType);
					return;
				}

				// Only reached for a type named "Object"; for a property of type object no
				// conversion is emitted and the boxed value is stored as is.
				if (targetType != sourceType && !targetType.IsEnum && targetType.SlowType != typeof(object))
				{
					ConvertType(il, targetType.SlowType, sourceType.SlowType);
					return;
				}

				if (propertyInfo.PropertyType.IsNullableValueType() && propertyInfo.PropertyType != sourceType)
				{
					il.Emit(OpCodes.Newobj, propertyInfo.PropertyType.SlowType.GetConstructor(new Type[] { targetType.SlowType }));
				}
			}

			/// <summary>
			/// Converts the boxed column value to the enum's underlying integral type, which the
			/// setter takes in place of the enum.
			/// </summary>
			static void CastEnum(ILGenerator il, FastPropertyInfo prop, FastType valueType)
			{
				FastType enumType = Enum.GetUnderlyingType(prop.PropertyType.SlowType).GetFastType();
				if (valueType != enumType)
				{
					// For example, a byte-based enum filled from an int column unboxes to int and
					// then applies conv.u1 from the table.
					il.Emit(OpCodes.Unbox_Any, valueType.SlowType);

					if (!m_opCodesByType.TryGetValue(enumType.SlowType, out var opCode))
						throw new NotSupportedException($"{enumType.Name} is not supported for enum casting.");

					il.Emit(opCode);
				}
				else
				{
					il.Emit(OpCodes.Unbox_Any, enumType.SlowType);
				}
			}

			/// <summary>
			/// Emits a conversion chosen by target type first, then by the pairing of source and
			/// target; any other pairing throws NotSupportedException while the mapper is being
			/// built.
			/// </summary>
			static void ConvertType(ILGenerator il, Type targetType, Type sourceType)
			{
				switch (targetType)
				{
					case Type type when type == typeof(decimal):
						il.Emit(OpCodes.Call, typeof(Convert).GetMethod("ToDecimal", new Type[] { sourceType }));
						return;


					case Type type when type == typeof(bool):
						// Leaves 1 for true only when the int equals 1, so 0 and 2 both become
						// false.
						il.Emit(OpCodes.Unbox_Any, typeof(int));
						il.Emit(OpCodes.Ldc_I4_1);
						il.Emit(OpCodes.Ceq);
						return;
				}

				var type1 = targetType;
				if (sourceType == typeof(string) && type1 == typeof(Guid))
				{
					il.Emit(OpCodes.Call, typeof(Guid).GetMethod("Parse"));
					return;
				}
				var type2 = targetType;
				// The table's conversion opcodes narrow or widen the stack value, e.g. conv.u1 on
				// 300 gives 44.
				if (m_opCodesByType.TryGetValue(type2, out var opCode))
				{
					il.Emit(opCode);
					return;
				}
				var type3 = targetType;
				if (sourceType == typeof(Array) && type3 == typeof(ArrayList))
				{
					il.Emit(OpCodes.Call, typeof(ArrayExtensions).GetMethod("ToArray"));
					return;
				}
				throw new NotSupportedException("Source type " + sourceType.Name + " to Target type " + targetType.Name + " is not supported.");
			}
		}

		/// <summary>
		/// Calls to this method are removed by the compiler in builds without the DEBUG symbol.
		/// </summary>
		[Conditional("DEBUG")]
		static void DebugPrint(Type entityType, IDataRecord dataRecord, IEnumerable<(FastPropertyInfo Source, FastType Target, string Name, FastType TargetType)> items)
		{
			ReadOnlyCollection<FastPropertyInfo> fastTypeProperties = entityType.GetFastType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

			// Left join of every column to every property, without the NotMapped and setter
			// filters the mapper uses; a column with no matching property has a null Target.
			var links =
				(
					from l in (
						from i in Enumerable.Range(0, dataRecord.FieldCount)
						select (Name: dataRecord.GetName(i), TargetType: dataRecord.GetFieldType(i).GetFastType(), i))
					join r in fastTypeProperties
						on l.Name equals r.Name into link
					from r in link.DefaultIfEmpty()
					select (l: l, r)
				)
				.Select(i => (Source: i.l, Target: i.r))
				.ToList();

			var fittedLinks = links.Where(i => i.Target == null).ToList();

			// Except uses tuple value equality and also drops duplicates from the result.
			var restLinks = links.Except(fittedLinks).ToList();

			// A link counts as matching only when the column's FastType equals the property's
			// FastType.
			var matchingLinks = restLinks.Where(i => i.Source.TargetType == i.Target.PropertyType).ToList();

			var not_matchingLinks = restLinks.Except(matchingLinks).ToList();

			// Max throws InvalidOperationException when the record has no fields, because links is
			// then empty.
			var maxTypeLength = links.Max(i => i.Target == null ? i.Source.TargetType.Name.Length : Math.Max(i.Source.TargetType.Name.Length, i.Target.PropertyType.Name.Length));

			var maxNameLength = links.Max(i => i.Target == null ? i.Source.Name.Length : Math.Max(i.Source.Name.Length, i.Target.Name.Length));

			var notMapped = new StringBuilder()
				.AppendLine($"({nameof(DataRecordMapper)}).({nameof(Internal.CreateEntityMapper)}) - {entityType.Name}")

				.AppendLine()
				.AppendLine($"Not found links ({fittedLinks.Count})")
				.AppendLineIf(fittedLinks.Any(), string.Join(Environment.NewLine, fittedLinks
					.Select(link =>
						"\t"
						+ pl(link.Source.TargetType.Name, maxTypeLength)
						+ pl(link.Source.Name, maxNameLength)
					)))

				.AppendLine()
				.AppendLine($"Found links ({matchingLinks.Count})")
				.AppendLineIf(matchingLinks.Any(), string.Join(Environment.NewLine, matchingLinks
					.Select(link =>
						"\t"
						+ pl(link.Source.TargetType.Name, maxTypeLength)
						+ " "
						+ pl(link.Source.Name, maxNameLength)
						+ " => "
						+ pl(link.Target.PropertyType.Name, maxTypeLength)
						+ " "
						+ pl(link.Target.Name, maxNameLength)
					)))

				.AppendLine()
				.AppendLine($"Type doesn't match ({not_matchingLinks.Count})")
				.AppendLineIf(not_matchingLinks.Any(), string.Join(Environment.NewLine, not_matchingLinks
					.Select(link =>
						"\t"
						+ pl(link.Source.TargetType.Name, maxTypeLength)
						+ " "
						+ pl(link.Source.Name, maxNameLength)
						+ " => "
						+ pl(link.Target.PropertyType.Name, maxTypeLength)
						+ " "
						+ pl(link.Target.Name, maxNameLength)
					)))

				.AppendLine()
				.AppendLine($"({nameof(DataRecordMapper)}).({nameof(Internal.CreateEntityMapper)}) - {entityType.Name} - End")
				.ToString();
		}
		/// <summary>
		/// Right-pads with spaces to the given width, e.g. pl("Id", 5) gives "Id   "; a string
		/// longer than the width makes Enumerable.Range throw, which the maximum widths computed
		/// above prevent.
		/// </summary>
		internal static string pl(string str, int length) => new string(str.Select(ch => ch).Concat(Enumerable.Range(0, length - str.Length).Select(i => ' ')).ToArray());
	}
}

// Stand-in for Unity's JsonUtility, handing on to Newtonsoft.Json: public fields only, fields
// marked [NonSerialized] skipped, an existing object overwritten in place and then told through
// ISerializationCallbackReceiver. Not the Unity engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
	public interface ISerializationCallbackReceiver
	{
		void OnBeforeSerialize();
		void OnAfterDeserialize();
	}

	public static class JsonUtility
	{
		private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
		{
			ContractResolver = new FieldsOnly(),
			ObjectCreationHandling = ObjectCreationHandling.Replace,
		};

		public static string ToJson(object obj, bool prettyPrint = false)
		{
			return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);
		}

		public static void FromJsonOverwrite(string json, object objectToOverwrite)
		{
			JsonConvert.PopulateObject(json, objectToOverwrite, settings);
			// As Unity's serializer does, an object that rebuilds what it does not serialize is told.
			if (objectToOverwrite is ISerializationCallbackReceiver receiver) receiver.OnAfterDeserialize();
		}

		private sealed class FieldsOnly : DefaultContractResolver
		{
			protected override List<MemberInfo> GetSerializableMembers(Type objectType)
			{
				return objectType.GetFields(BindingFlags.Instance | BindingFlags.Public)
					.Where(f => !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly).Cast<MemberInfo>().ToList();
			}

			// Like Unity's serializer, a type without a parameterless constructor is made without one.
			protected override JsonObjectContract CreateObjectContract(Type objectType)
			{
				JsonObjectContract contract = base.CreateObjectContract(objectType);
				if (contract.DefaultCreator == null) contract.DefaultCreator = () => RuntimeHelpers.GetUninitializedObject(objectType);
				return contract;
			}
		}
	}
}

/*
 * Builds the list of every concrete subclass of SceneCheck in the assembly given by
 * Assembly.GetCallingAssembly once, at construction. Each ExecuteCheckList then creates a fresh
 * instance of each listed type, runs it and gathers the entries it reports into
 * mGlobalStatusError, sorted by errorLevel.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

public class CheckManager : Singleton<CheckManager>
{
	private List<Type> m_aChecks;
	
	public List<StatusError> mGlobalStatusError;
	
	private Assembly m_asm;

	public CheckManager()
	{
		m_aChecks 				= new List<Type>();
		mGlobalStatusError 		= new List<StatusError>();
		
		Initialize();
	}
	
	
	private void Initialize()
	{
		Assembly asm = Assembly.GetCallingAssembly();
		Type[] types = asm.GetTypes();
		foreach (Type t in types)
		{
			if (t.IsClass && !t.IsAbstract)
			{
				// SceneCheck is looked up by that exact name in the scanned assembly, so the base
				// type must live there outside any namespace.
				bool apply = t.IsSubclassOf(asm.GetType("SceneCheck"));
				if (apply && !HasEditorParam(t))
					m_aChecks.Add(t);
			}
		}
		m_asm = asm;
	}
	
	public List<Type> GetChecksClassList()
	{
		return m_aChecks;
	}
	
	// Este tipo de atributos no existen en Unity 4
	static bool HasEditorParam(MemberInfo member)
	{
		return false;
	}

	public void ExecuteCheckList()
	{
		mGlobalStatusError.Clear();
		
		foreach(Type checkType in m_aChecks)
		{
			if (checkType != null)
			{
				// A new instance per run starts with an empty list, so entries never pile up
				// across runs.
				SceneCheck check = m_asm.CreateInstance(checkType.FullName,true,BindingFlags.CreateInstance,null,null,null,null) as SceneCheck;
				if(check == null)
					return;
				
				mGlobalStatusError.AddRange(check.ExecuteCheck());
			}
		}
		
		// Sorted by severity value, errors first.
		mGlobalStatusError.Sort(delegate(StatusError p1, StatusError p2) { return p1.errorLevel.CompareTo(p2.errorLevel); });
	}
}

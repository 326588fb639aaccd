/*
 * Loads the configuration tables from disk into int-keyed dictionaries on one shared instance and
 * hands them out on demand. InitContainer fixes the root folder once. Each of the 42 ReadXData
 * methods then asks OneSingleFileTransformClass to open that root plus its table name, walks the
 * returned key-to-cells map, skips keys containing "#", copies cells by fixed column index into a
 * record and stores it under the parsed row key. Every GetXDic and GetXData getter runs its reader
 * on first use, so tables load lazily, in whatever order callers touch them. Each table that ends
 * up with at least one row adds one to a shared tally, and when all 42 have reported, LoadExcelEnd
 * is raised.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds one dictionary and one loaded flag per table. In every reader the two are set together in
/// the same block, so a table's flag is true exactly when its dictionary exists; nothing else
/// assigns either.
/// </summary>
public class ExcelData
{
	/// <summary>
	/// Created by the static initializer, so Instance normally returns this object directly; the
	/// null branch below only builds a replacement if the field is null.
	/// </summary>
	static private ExcelData inst = new ExcelData();
	/// <summary>
	/// Folder prefix ending in "ExcelData/", assigned once by InitContainer; every reader appends
	/// its bare table name to it before calling SetupPath.
	/// </summary>
	private string m_RootPath;
	/// <summary>
	/// Single access point for the shared loader. All table dictionaries, flags and the tally live
	/// on this one object; a separately constructed ExcelData would start with empty tables and a
	/// zero count of its own.
	/// </summary>
	public static ExcelData Instance
	{
		get
		{
			if (inst == null)
				inst = new ExcelData();
			return (inst);
		}
	}

	/// <summary>
	/// Makes InitContainer run its body once; later calls keep the root path and tally from the
	/// first call.
	/// </summary>
	private bool m_bInited = false;

	
	//************************自动生成Begin************************
	event CallbackDelegateNull LoadExcelEnd;
	/// <summary>
	/// Number of tables awaited before the end event. It equals the 42 Read methods below, and
	/// LoadCounting compares the tally against it, so adding or removing a table without changing
	/// this value means the event never fires or fires before the last table.
	/// </summary>
	private const int AllCounting = 42;
	/// <summary>
	/// Tally of tables that finished with at least one row. Only the first InitContainer call
	/// resets it to zero, and only LoadCounting raises it.
	/// </summary>
	private int Counting;
	//accompany列表
	private Dictionary<int, accompanyData> m_accompanyData;
	//accompany_guide列表
	private Dictionary<int, accompany_guideData> m_accompany_guideData;
	//achievement列表
	private Dictionary<int, achievementData> m_achievementData;
	//ai列表
	private Dictionary<int, aiData> m_aiData;
	//award_archaeus_value列表
	private Dictionary<int, award_archaeus_valueData> m_award_archaeus_valueData;
	//award_clothes_classify列表
	private Dictionary<int, award_clothes_classifyData> m_award_clothes_classifyData;
	//award_emotion_value列表
	private Dictionary<int, award_emotion_valueData> m_award_emotion_valueData;
	//award_function_type_explain列表
	private Dictionary<int, award_function_type_explainData> m_award_function_type_explainData;
	//award_mood_value列表
	private Dictionary<int, award_mood_valueData> m_award_mood_valueData;
	//award_scene_function_classify列表
	private Dictionary<int, award_scene_function_classifyData> m_award_scene_function_classifyData;
	//behavior列表
	private Dictionary<int, behaviorData> m_behaviorData;
	//bind列表
	private Dictionary<int, bindData> m_bindData;
	//charge列表
	private Dictionary<int, chargeData> m_chargeData;
	//coordinate列表
	private Dictionary<int, coordinateData> m_coordinateData;
	//deblocking列表
	private Dictionary<int, deblockingData> m_deblockingData;
	//effect_resource列表
	private Dictionary<int, effect_resourceData> m_effect_resourceData;
	//electricize_achieve列表
	private Dictionary<int, electricize_achieveData> m_electricize_achieveData;
	//electricize_remind列表
	private Dictionary<int, electricize_remindData> m_electricize_remindData;
	//everyday列表
	private Dictionary<int, everydayData> m_everydayData;
	//function_dispark_type列表
	private Dictionary<int, function_dispark_typeData> m_function_dispark_typeData;
	//function_logic_relation列表
	private Dictionary<int, function_logic_relationData> m_function_logic_relationData;
	//grow_up_function列表
	private Dictionary<int, grow_up_functionData> m_grow_up_functionData;
	//hidden_action列表
	private Dictionary<int, hidden_actionData> m_hidden_actionData;
	//hint列表
	private Dictionary<int, hintData> m_hintData;
	//level_up列表
	private Dictionary<int, level_upData> m_level_upData;
	//link_up列表
	private Dictionary<int, link_upData> m_link_upData;
	//memfree列表
	private Dictionary<int, memfreeData> m_memfreeData;
	//model_clothes列表
	private Dictionary<int, model_clothesData> m_model_clothesData;
	//morph_config列表
	private Dictionary<int, morph_configData> m_morph_configData;
	//motion_resource列表
	private Dictionary<int, motion_resourceData> m_motion_resourceData;
	//music列表
	private Dictionary<int, musicData> m_musicData;
	//pake列表
	private Dictionary<int, pakeData> m_pakeData;
	//popup_describe列表
	private Dictionary<int, popup_describeData> m_popup_describeData;
	//relation列表
	private Dictionary<int, relationData> m_relationData;
	//role_data列表
	private Dictionary<int, role_dataData> m_role_dataData;
	//scene_data列表
	private Dictionary<int, scene_dataData> m_scene_dataData;
	//sound_resource列表
	private Dictionary<int, sound_resourceData> m_sound_resourceData;
	//speech_recognition列表
	private Dictionary<int, speech_recognitionData> m_speech_recognitionData;
	//touch列表
	private Dictionary<int, touchData> m_touchData;
	//voice_dialogue列表
	private Dictionary<int, voice_dialogueData> m_voice_dialogueData;
	//voice_unfold列表
	private Dictionary<int, voice_unfoldData> m_voice_unfoldData;
	//volume列表
	private Dictionary<int, volumeData> m_volumeData;

	//accompany是否已经加载完成
	private bool IsReadaccompanyData = false;
	//accompany_guide是否已经加载完成
	private bool IsReadaccompany_guideData = false;
	//achievement是否已经加载完成
	private bool IsReadachievementData = false;
	//ai是否已经加载完成
	private bool IsReadaiData = false;
	//award_archaeus_value是否已经加载完成
	private bool IsReadaward_archaeus_valueData = false;
	//award_clothes_classify是否已经加载完成
	private bool IsReadaward_clothes_classifyData = false;
	//award_emotion_value是否已经加载完成
	private bool IsReadaward_emotion_valueData = false;
	//award_function_type_explain是否已经加载完成
	private bool IsReadaward_function_type_explainData = false;
	//award_mood_value是否已经加载完成
	private bool IsReadaward_mood_valueData = false;
	//award_scene_function_classify是否已经加载完成
	private bool IsReadaward_scene_function_classifyData = false;
	//behavior是否已经加载完成
	private bool IsReadbehaviorData = false;
	//bind是否已经加载完成
	private bool IsReadbindData = false;
	//charge是否已经加载完成
	private bool IsReadchargeData = false;
	//coordinate是否已经加载完成
	private bool IsReadcoordinateData = false;
	//deblocking是否已经加载完成
	private bool IsReaddeblockingData = false;
	//effect_resource是否已经加载完成
	private bool IsReadeffect_resourceData = false;
	//electricize_achieve是否已经加载完成
	private bool IsReadelectricize_achieveData = false;
	//electricize_remind是否已经加载完成
	private bool IsReadelectricize_remindData = false;
	//everyday是否已经加载完成
	private bool IsReadeverydayData = false;
	//function_dispark_type是否已经加载完成
	private bool IsReadfunction_dispark_typeData = false;
	//function_logic_relation是否已经加载完成
	private bool IsReadfunction_logic_relationData = false;
	//grow_up_function是否已经加载完成
	private bool IsReadgrow_up_functionData = false;
	//hidden_action是否已经加载完成
	private bool IsReadhidden_actionData = false;
	//hint是否已经加载完成
	private bool IsReadhintData = false;
	//level_up是否已经加载完成
	private bool IsReadlevel_upData = false;
	//link_up是否已经加载完成
	private bool IsReadlink_upData = false;
	//memfree是否已经加载完成
	private bool IsReadmemfreeData = false;
	//model_clothes是否已经加载完成
	private bool IsReadmodel_clothesData = false;
	//morph_config是否已经加载完成
	private bool IsReadmorph_configData = false;
	//motion_resource是否已经加载完成
	private bool IsReadmotion_resourceData = false;
	//music是否已经加载完成
	private bool IsReadmusicData = false;
	//pake是否已经加载完成
	private bool IsReadpakeData = false;
	//popup_describe是否已经加载完成
	private bool IsReadpopup_describeData = false;
	//relation是否已经加载完成
	private bool IsReadrelationData = false;
	//role_data是否已经加载完成
	private bool IsReadrole_dataData = false;
	//scene_data是否已经加载完成
	private bool IsReadscene_dataData = false;
	//sound_resource是否已经加载完成
	private bool IsReadsound_resourceData = false;
	//speech_recognition是否已经加载完成
	private bool IsReadspeech_recognitionData = false;
	//touch是否已经加载完成
	private bool IsReadtouchData = false;
	//voice_dialogue是否已经加载完成
	private bool IsReadvoice_dialogueData = false;
	//voice_unfold是否已经加载完成
	private bool IsReadvoice_unfoldData = false;
	//volume是否已经加载完成
	private bool IsReadvolumeData = false;

	/// <summary>
	/// 初始化容器
	/// </summary>
	/// <returns><c>true</c>, if container was inited, <c>false</c> otherwise.</returns>
	public bool InitContainer()
	{
		// Repeat calls return true at once and leave the path and tally unchanged.
		if (m_bInited) {
			return true;
		}
		
		// Until this runs, m_RootPath is null, and C# concatenation treats null as empty, so a
		// reader called before InitContainer passes only the bare table name to SetupPath.
		m_RootPath = Utility.GetInterPath() + "ExcelData/";
		// Any table counted before this call drops out of the tally, and its flag stops it from
		// being read again, so InitContainer must precede every reader for the 42-table event to
		// fire.
		Counting = 0;
		m_bInited = true;
		// Both paths return true, so the result says nothing about whether the folder exists.
		return true;
	}

	//accompany
	public void ReadaccompanyData()
	{
		// Returns at once after the first call. The file is therefore opened at most once per
		// instance, however many getters call in.
		if (IsReadaccompanyData) {
			return;
		}
		// The dictionary and its flag are created together before the file is opened. If SetupPath
		// below returns false, this empty dictionary stays in place and later calls return it
		// through the guard above.
		if (m_accompanyData == null) {
			m_accompanyData = new Dictionary<int, accompanyData>();
			IsReadaccompanyData = true;
		}
		// SetupPath gets the full path, and the read below runs only when it returns true. On
		// false, nothing is parsed, no error is logged and the tally is not touched.
		if (OneSingleFileTransformClass.Instance.SetupPath(m_RootPath + "accompany")) {
			// The map goes from each row's key string to that row's cells. The key becomes the
			// dictionary key; column 0 only fills data.id.
			Dictionary<string, string[]> dic = OneSingleFileTransformClass.Instance.ReadAllFromDisk("accompany");
			int num = 0;
			accompanyData data = new accompanyData();
			// Each key is visited once. Rows are filtered, copied by column index and inserted
			// under their parsed key.
			foreach(string s in dic.Keys) {
				//排除配置表中文字说明
				if (s.Contains("#"))
					continue;

				// Rows that are null or have a single cell are skipped. A row that passes must
				// still have six cells (indices 0 to 5), or the indexing throws
				// IndexOutOfRangeException and the read stops.
				if (dic[s] != null && dic[s].Length > 1) {
					data.id = NgConvert.ToInt(dic[s][0]);
					data.name = dic[s][1];
					data.scene_id = NgConvert.ToInt(dic[s][2]);
					data.model_id = NgConvert.ToInt(dic[s][3]);
					data.accompany_type = NgConvert.ToInt(dic[s][4]);
					data.open = NgConvert.ToInt(dic[s][5]);
					// int.Parse throws FormatException for a key that is not an integer, which
					// ends the whole read. Keys containing "#" were already skipped above.
					num = int.Parse(s);
					// Different key strings can parse to the same number: "7" and "07" both give
					// 7. The first one visited is stored and later ones are dropped without a
					// message.
					if (!m_accompanyData.ContainsKey(num))
						m_accompanyData.Add(num,data);
				}
			}
			// An empty result counts as a failed read. It is logged and never counted, so the
			// 42-table end event cannot fire.
			if (m_accompanyData.Count > 0)
				LoadCounting();
			else
				UnityEngine.Debug.LogError("accompany读表失败");
		}
	}
	//accompany_guide
	public void Readaccompany_guideData()
	{
		// Same once-only guard as every reader. The guide table is opened on the first call
		// through this method or either of its getters.
		if (IsReadaccompany_guideData) {
			return;
		}
		if (m_accompany_guideData == null) {
			m_accompany_guideData = new Dictionary<int, accompany_guideData>();
			IsReadaccompany_guideData = true;
		}
		if (OneSingleFileTransformClass.Instance.SetupPath(m_RootPath + "accompany_guide")) {
			Dictionary<string, string[]> dic = OneSingleFileTransformClass.Instance.ReadAllFromDisk("accompany_guide");
			int num = 0;
			accompany_guideData data = new accompany_guideData();
			foreach(string s in dic.Keys) {
				//排除配置表中文字说明
				if (s.Contains("#"))
					continue;

				// A row that passes must supply 17 cells, indices 0 to 16; the null and length
				// checks only exclude empty or one-cell rows.
				if (dic[s] != null && dic[s].Length > 1) {
					data.id = NgConvert.ToInt(dic[s][0]);
					// Numeric columns go through NgConvert.ToInt. Text columns such as name, the
					// two describe fields, photo_exhibition and the three simple_flow entries are
					// stored as the raw cell strings.
					data.logical_relationship_id = NgConvert.ToInt(dic[s][1]);
					data.event_id = NgConvert.ToInt(dic[s][2]);
					data.name = dic[s][3];
					data.key_describe = dic[s][4];
					data.particular_describe = dic[s][5];
					data.open_level = NgConvert.ToInt(dic[s][6]);
					data.photo_exhibition = dic[s][7];
					data.simple_flow_1 = dic[s][8];
					data.simple_flow_2 = dic[s][9];
					data.simple_flow_3 = dic[s][10];
					data.accomplish_behavior_id = NgConvert.ToInt(dic[s][11]);
					data.task_type = NgConvert.ToInt(dic[s][12]);
					data.task_value_type = NgConvert.ToInt(dic[s][13]);
					data.task_require_value = NgConvert.ToInt(dic[s][14]);
					data.award_function_type = dic[s][15];
					data.function_type_classify = dic[s][16];
					// The row key string, not column 0, decides where the record is stored, so id
					// and key can differ if the sheet's first column and key disagree.
					num = int.Parse(s);
					if (!m_accompany_guideData.ContainsKey(num))
						m_accompany_guideData.Add(num,data);
				}
			}
			// Only a table with at least one stored row counts toward the 42 that LoadCounting
			// waits for.
			if (m_accompany_guideData.Count > 0)
				LoadCounting();
			else
				UnityEngine.Debug.LogError("accompany_guide读表失败");
		}
	}
	//achievement
	public void ReadachievementData()
	{
		// Early exit once the achievement dictionary exists, whether or not its file was read
		// successfully.
		if (IsReadachievementData) {
			return;
		}
		if (m_achievementData == null) {
			m_achievementData = new Dictionary<int, achievementData>();
			IsReadachievementData = true;
		}
		if (OneSingleFileTransformClass.Instance.SetupPath(m_RootPath + "achievement")) {
			Dictionary<string, string[]> dic = OneSingleFileTransformClass.Instance.ReadAllFromDisk("achievement");
			int num = 0;
			achievementData data = new achievementData();
			foreach(string s in dic.Keys) {
				//排除配置表中文字说明
				if (s.Contains("#"))
					continue;

				// Needs 12 cells per row that passes, indices 0 to 11. A shorter row throws and
				// ends this table's read partway.
				if (dic[s] != null && dic[s].Length > 1) {
					data.id = NgConvert.ToInt(dic[s][0]);
					data.name = dic[s][1];
					data.logical_relationship_id = NgConvert.ToInt(dic[s][2]);
					data.event_id = NgConvert.ToInt(dic[s][3]);
					data.describe = dic[s][4];
					data.star_level = NgConvert.ToInt(dic[s][5]);
					data.type = NgConvert.ToInt(dic[s][6]);
					data.value_type = NgConvert.ToInt(dic[s][7]);
					data.requirement_value = NgConvert.ToInt(dic[s][8]);
					// award_function_type and function_type_classify stay as raw strings;
					// splitting them is left to whoever reads the record.
					data.award_function_type = dic[s][9];
					data.function_type_classify = dic[s][10];
					data.behavior_id = NgConvert.ToInt(dic[s][11]);
					num = int.Parse(s);
					if (!m_achievementData.ContainsKey(num))
						m_achievementData.Add(num,data);
				}
			}
			// Zero stored rows, for example when every key contained "#", logs an error instead of
			// counting.
			if (m_achievementData.Count > 0)
				LoadCounting();
			else
				UnityEngine.Debug.LogError("achievement读表失败");
		}
	}
	//ai
	public void ReadaiData()
	{
		// Guard shared with GetaiDic and GetaiData, which call this method only while the flag is
		// false.
		if (IsReadaiData) {
			return;
		}
		if (m_aiData == null) {
			m_aiData = new Dictionary<int, aiData>();
			IsReadaiData = true;
		}
		if (OneSingleFileTransformClass.Instance.SetupPath(m_RootPath + "ai")) {
			Dictionary<string, string[]> dic = OneSingleFileTransformClass.Instance.ReadAllFromDisk("ai");
			int num = 0;
			aiData data = new aiData();
			foreach(string s in dic.Keys) {
				//排除配置表中文字说明
				if (s.Contains("#"))
					continue;

				// Eleven cells are read, indices 0 to 10.
				if (dic[s] != null && dic[s].Length > 1) {
					data.id = NgConvert.ToInt(dic[s][0]);
					data.logical_relationship_id = NgConvert.ToInt(dic[s][1]);
					data.event_id = NgConvert.ToInt(dic[s][2]);
					// probability and emotion_id are parsed to ints; time_range,
					// behavior_proportion, behavior_id and ai_latency_time are kept as text.
					data.probability = NgConvert.ToInt(dic[s][3]);
					data.emotion_id = NgConvert.ToInt(dic[s][4]);
					data.behavior_genre = NgConvert.ToInt(dic[s][5]);
					data.time_range = dic[s][6];
					data.behavior_proportion_genre = NgConvert.ToInt(dic[s][7]);
					data.behavior_proportion = dic[s][8];
					data.behavior_id = dic[s][9];
					data.ai_latency_time = dic[s][10];
					// The key is parsed after the cells are copied, so a row with a bad key fails
					// only after its cells have been assigned.
					num = int.Parse(s);
					if (!m_aiData.ContainsKey(num))
						m_aiData.Add(num,data);
				}
			}
			if (m_aiData.Count > 0)
				LoadCounting();
			else
				UnityEngine.Debug.LogError("ai读表失败");
		}
	}
	//award_archaeus_value
	public void Readaward_archaeus_valueData()
	{
		// Early exit after the first call for this table.
		if (IsReadaward_archaeus_valueData) {
			return;
		}
		if (m_award_archaeus_valueData == null) {
			m_award_archaeus_valueData = new Dictionary<int, award_archaeus_valueData>();
			IsReadaward_archaeus_valueData = true;
		}
		if (OneSingleFileTransformClass.Instance.SetupPath(m_RootPath + "award_archaeus_value")) {
			Dictionary<string, string[]> dic = OneSingleFileTransformClass.Instance.ReadAllFromDisk("award_archaeus_value");
			int num = 0;
			award_archaeus_valueData data = new award_archaeus_valueData();
			foreach(string s in dic.Keys) {
				//排除配置表中文字说明
				if (s.Contains("#"))
					continue;

				// Three cells: id, name and correlation_value. Any cells past index 2 are ignored.
				if (dic[s] != null && dic[s].Length > 1) {
					data.id = NgConvert.ToInt(dic[s][0]);
					data.name = dic[s][1];
					data.correlation_value = NgConvert.ToInt(dic[s][2]);
					// Rows are stored by key number: with keys "3" and "03", only the first one
					// visited survives.
					num = int.Parse(s);
					if (!m_award_archaeus_valueData.ContainsKey(num))
						m_award_archaeus_valueData.Add(num,data);
				}
			}
			if (m_award_archaeus_valueData.Count > 0)
				LoadCounting();
			else
				UnityEngine.Debug.LogError("award_archaeus_value读表失败");
		}
	}
	//award_clothes_classify
	public void Readaward_clothes_classifyData()
	{
		// Early exit after the first call for this table.
		if (IsReadaward_clothes_classifyData) {
			return;
		}
		if (m_award_clothes_classifyData == null) {
			m_award_clothes_classifyData = new Dictionary<int, award_clothes_classifyData>();
			IsReadaward_clothes_classifyData = true;
		}
		if (OneSingleFileTransformClass.Instance.SetupPath(m_RootPath + "award_clothes_classify")) {
			Dictionary<string, string[]> dic = OneSingleFileTransformClass.Instance.ReadAllFromDisk("award_clothes_classify");
			int num = 0;
			award_clothes_classifyData data = new award_clothes_classifyData();
			foreach(string s in dic.Keys) {
				//排除配置表中文字说明
				if (s.Contains("#"))
					continue;

				// Three cells are used; the third becomes correlation_resource_id as an int.
				if (dic[s] != null && dic[s].Length > 1) {
					data.id = NgConvert.ToInt(dic[s][0]);
					data.name = dic[s][1];
					data.correlation_resource_id = NgConvert.ToInt(dic[s][2]);
					num = int.Parse(s);
					if (!m_award_clothes_classifyData.ContainsKey(num))
						m_award_clothes_classifyData.Add(num,data);
				}
			}
			// This count-or-log step is reached only after SetupPath succeeded; a false from
			// SetupPath skips both.
			if (m_award_clothes_classifyData.Count > 0)
				LoadCounting();
			else
				UnityEngine.Debug.LogError("award_clothes_classify读表失败");
		}
	}
	//award_emotion_value
	public void Readaward_emotion_valueData()
	{
		// Early exit after the first call for this table.
		if (IsReadaward_emotion_valueData) {
			return;
		}
		if (m_award_emotion_valueData == null) {
			m_award_emotion_valueData = new Dictionary<int, award_emotion_valueData>();
			IsReadaward_emotion_valueData = true;
		}
		if (OneSingleFileTransformClass.Instance.SetupPath(m_RootPath + "award_emotion_value")) {
			Dictionary<string, string[]> dic = OneSingleFileTransformClass.Instance.ReadAllFromDisk("award_emotion_value");
			int num = 0;
			award_emotion_valueData data = new award_emotion_valueData();
			foreach(string s in dic.Keys) {
				//排除配置表中文字说明
				if (s.Contains("#"))
					continue;

				// Same three-column layout as award_archaeus_value and award_mood_value: id, name
				// and correlation_value.
				if (dic[s] != null && dic[s].Length > 1) {
					data.id = NgConvert.ToInt(dic[s][0]);
					data.name = dic[s][1];
					data.correlation_value = NgConvert.ToInt(dic[s][2]);
					num = int.Parse(s);
					if (!m_award_emotion_valueData.ContainsKey(num))
						m_award_emotion_valueData.Add(num,data);
				}
			}
			if (m_award_emotion_valueData.Count > 0)
				LoadCounting();
			else
				UnityEngine.Debug.LogError("award_emotion_value读表失败");
		}
	}
	//award_function_type_explain
	public void Readaward_function_type_explainData()
	{
		// Early exit after the first call for this table.
		if (IsReadaward_function_type_explainData) {
			return;
		}
		if (m_award_function_type_explainData == null) {
			m_award_function_type_explainData = new Dictionary<int, award_function_type_explainData>();
			IsReadaward_function_type_explainData = true;
		}
		if (OneSingleFileTransformClass.Instance.SetupPath(m_RootPath + "award_function_type_explain")) {
			Dictionary<string, string[]> dic = OneSingleFileTransformClass.Instance.ReadAllFromDisk("award_function_type_explain");
			int num = 0;
			award_function_type_explainData data = new award_function_type_explainData();
			foreach(string s in dic.Keys) {
				//排除配置表中文字说明
				if (s.Contains("#"))
					continue;

				// Only two cells, id and name, so the Length > 1 check is exactly the column count
				// this table needs.
				if (dic[s] != null && dic[s].Length > 1) {
					data.id = NgConvert.ToInt(dic[s][0]);
					data.name = dic[s][1];
					num = int.Parse(s);
					if (!m_award_function_type_explainData.ContainsKey(num))
						m_award_function_type_explainData.Add(num,data);
				}
			}
			if (m_award_function_type_explainData.Count > 0)
				LoadCounting();
			else
				UnityEngine.Debug.LogError("award_function_type_explain读表失败");
		}
	}
	//award_mood_value
	public void Readaward_mood_valueData()
	{
		// Early exit after the first call for this table.
		if (IsReadaward_mood_valueData) {
			return;
		}
		if (m_award_mood_valueData == null) {
			m_award_mood_valueData = new Dictionary<int, award_mood_valueData>();
			IsReadaward_mood_valueData = true;
		}
		if (OneSingleFileTransformClass.Instance.SetupPath(m_RootPath + "award_mood_value")) {
			Dictionary<string, string[]> dic = OneSingleFileTransformClass.Instance.ReadAllFromDisk("award_mood_value");
			int num = 0;
			award_mood_valueData data = new award_mood_valueData();
			foreach(string s in dic.Keys) {
				//排除配置表中文字说明
				if (s.Contains("#"))
					continue;

				// Three cells are read; correlation_value is the only numeric field besides id.
				if (dic[s] != null && dic[s].Length > 1) {
					data.id = NgConvert.ToInt(dic[s][0]);
					data.name = dic[s][1];
					data.correlation_value = NgConvert.ToInt(dic[s][2]);
					num = int.Parse(s);
					if (!m_award_mood_valueData.ContainsKey(num))
						m_award_mood_valueData.Add(num,data);
				}
			}
			if (m_award_mood_valueData.Count > 0)
				LoadCounting();
			else
				UnityEngine.Debug.LogError("award_mood_value读表失败");
		}
	}
	//award_scene_function_classify
	public void Readaward_scene_function_classifyData()
	{
		// Early exit after the first call for this table.
		if (IsReadaward_scene_function_classifyData) {
			return;
		}
		if (m_award_scene_function_classifyData == null) {
			m_award_scene_function_classifyData = new Dictionary<int, award_scene_function_classifyData>();
			IsReadaward_scene_function_classifyData = true;
		}
		if (OneSingleFileTransformClass.Instance.SetupPath(m_RootPath + "award_scene_function_classify")) {
			Dictionary<string, string[]> dic = OneSingleFileTransformClass.Instance.ReadAllFromDisk("award_scene_function_classify");
			int num = 0;
			award_scene_function_classifyData data = new award_scene_function_classifyData();
			foreach(string s in dic.Keys) {
				//排除配置表中文字说明
				if (s.Contains("#"))
					continue;

				// Three cells: id, name and correlation_id.
				if (dic[s] != null && dic[s].Length > 1) {
					data.id = NgConvert.ToInt(dic[s][0]);
					data.name = dic[s][1];
					data.correlation_id = NgConvert.ToInt(dic[s][2]);
					num = int.Parse(s);
					if (!m_award_scene_function_classifyData.ContainsKey(num))
						m_award_scene_function_classifyData.Add(num,data);
				}
			}
			// A table counts once however many rows it stored; one row or five hundred rows both
			// add one to the tally.
			if (m_award_scene_function_classifyData.Count > 0)
				LoadCounting();
			else
				UnityEngine.Debug.LogError("award_scene_function_classify读表失败");
		}
	}
	//behavior
	public void ReadbehaviorData()
	{
		// Early exit after the first call for this table.
		if (IsReadbehaviorData) {
			return;
		}
		if (m_behaviorData == null) {
			m_behaviorData = new Dictionary<int, behaviorData>();
			IsReadbehaviorData = true;
		}
		if (OneSingleFileTransformClass.Instance.SetupPath(m_RootPath + "behavior")) {
			Dictionary<string, string[]> dic = OneSingleFileTransformClass.Instance.ReadAllFromDisk("behavior");
			int num = 0;
			behaviorData data = new behaviorData();
			foreach(string s in dic.Keys) {
				//排除配置表中文字说明
				if (s.Contains("#"))
					continue;

				// The widest row in these tables besides speech_recognition: 19 cells, indices 0
				// to 18.
				if (dic[s] != null && dic[s].Length > 1) {
					data.id = NgConvert.ToInt(dic[s][0]);
					// Only id, orientation_decide, audio_id and total_time_genre are parsed to
					// ints; the other 15 columns, from coordinate_id through total_time, stay as
					// raw text.
					data.orientation_decide = NgConvert.ToInt(dic[s][1]);
					data.coordinate_id = dic[s][2];
					data.motion_id = dic[s][3];
					data.motion_duration_time = dic[s][4];
					data.motion_interval_time = dic[s][5];
					data.phiz_duration_time = dic[s][6];
					data.phiz_proportion_genre = dic[s][7];
					data.phiz_proportion = dic[s][8];
					data.phiz_id = dic[s][9];
					data.voice_proportion_genre = dic[s][10];
					data.voice_proportion = dic[s][11];
					data.voice_id = dic[s][12];
					data.special_effects_id = dic[s][13];
					data.special_effects_delay_time = dic[s][14];
					data.special_effects_duration_time = dic[s][15];
					data.audio_id = NgConvert.ToInt(dic[s][16]);
					data.total_time_genre = NgConvert.ToInt(dic[s][17]);
					data.total_time = dic[s][18];
					num = int.Parse(s);
					if (!m_behaviorData.ContainsKey(num))
						m_behaviorData.Add(num,data);
				}
			}
			if (m_behaviorData.Count > 0)
				LoadCounting();
			else
				UnityEngine.Debug.LogError("behavior读表失败");
		}
	}
	//bind
	public void ReadbindData()
	{
		// Early exit after the first call for this table.
		if (IsReadbindData) {
			return;
		}
		if (m_bindData == null) {
			m_bindData = new Dictionary<int, bindData>();
			IsReadbindData = true;
		}
		if (OneSingleFileTransformClass.Instance.SetupPath(m_RootPath + "bind")) {
			Dictionary<string, string[]> dic = OneSingleFileTransformClass.Instance.ReadAllFromDisk("bind");
			int num = 0;
			bindData data = new bindData();
			foreach(string s in dic.Keys) {
				//排除配置表中文字说明
				if (s.Contains("#"))
					continue;

				// Two cells: id and the location text.
				if (dic[s] != null && dic[s].Length > 1) {
					data.id = NgConvert.ToInt(dic[s][0]);
					data.location = dic[s][1];
					num = int.Parse(s);
					if (!m_bindData.ContainsKey(num))
						m_bindData.Add(num,data);
				}
			}
			if (m_bindData.Count > 0)
				LoadCounting();
			else
				UnityEngine.Debug.LogError("bind读表失败");
		}
	}
	//charge
	public void ReadchargeData()
	{
		// Early exit after the first call for this table.
		if (IsReadchargeData) {
			return;
		}
		if (m_chargeData == null) {
			m_chargeData = new Dictionary<int, chargeData>();
			IsReadchargeData = true;
		}
		if (OneSingleFileTransformClass.Instance.SetupPath(m_RootPath + "charge")) {
			Dictionary<string, string[]> dic = OneSingleFileTransformClass.Instance.ReadAllFromDisk("charge");
			int num = 0;
			chargeData data = new chargeData();
			foreach(string s in dic.Keys) {
				//排除配置表中文字说明
				if (s.Contains("#"))
					continue;

				// Thirteen cells are read, indices 0 to 12.
				if (dic[s] != null && dic[s].Length > 1) {
					data.id = NgConvert.ToInt(dic[s][0]);
					data.logical_relationship_id = NgConvert.ToInt(dic[s][1]);
					data.charge_event_condition = NgConvert.ToInt(dic[s][2]);
					data.event_id = NgConvert.ToInt(dic[s][3]);
					data.time_range = dic[s][4];
					data.event_hierarchy = NgConvert.ToInt(dic[s][5]);
					// All four extreme_behavior columns and behavior_proportion_genre are parsed
					// to ints; behavior_proportion and behavior_id stay as text.
					data.extreme_behavior_time = NgConvert.ToInt(dic[s][6]);
					data.extreme_behavior_value = NgConvert.ToInt(dic[s][7]);
					data.extreme_behavior_id = NgConvert.ToInt(dic[s][8]);
					data.extreme_behavior_cd = NgConvert.ToInt(dic[s][9]);
					data.behavior_proportion_genre = NgConvert.ToInt(dic[s][10]);
					data.behavior_proportion = dic[s][11];
					data.behavior_id = dic[s][12];
					num = int.Parse(s);
					if (!m_chargeData.ContainsKey(num))
						m_chargeData.Add(num,data);
				}
			}
			if (m_chargeData.Count > 0)
				LoadCounting();
			else
				UnityEngine.Debug.LogError("charge读表失败");
		}
	}
	//coordinate
	public void ReadcoordinateData()
	{
		// Early exit after the first call for this table.
		if (IsReadcoordinateData) {
			return;
		}
		if (m_coordinateData == null) {
			m_coordinateData = new Dictionary<int, coordinateData>();
			IsReadcoordinateData = true;
		}
		if (OneSingleFileTransformClass.Instance.SetupPath(m_RootPath + "coordinate")) {
			Dictionary<string, string[]> dic = OneSingleFileTransformClass.Instance.ReadAllFromDisk("coordinate");
			int num = 0;
			coordinateData data = new coordinateData();
			foreach(string s in dic.Keys) {
				//排除配置表中文字说明
				if (s.Contains("#"))
					continue;

				// Five cells. The coordinate and direction columns are kept as strings, so turning
				// them into positions or angles is left to the caller.
				if (dic[s] != null && dic[s].Length > 1) {
					data.id = NgConvert.ToInt(dic[s][0]);
					data.starting_coords = dic[s][1];
					data.starting_direction = dic[s][2];
					data.destination_coords = dic[s][3];
					data.destination_direction = dic[s][4];
					num = int.Parse(s);
					if (!m_coordinateData.ContainsKey(num))
						m_coordinateData.Add(num,data);
				}
			}
			if (m_coordinateData.Count > 0)
				LoadCounting();
			else
				UnityEngine.Debug.LogError("coordinate读表失败");
		}
	}
	//deblocking
	public void ReaddeblockingData()
	{
		// Early exit after the first call for this table.
		if (IsReaddeblockingData) {
			return;
		}
		if (m_deblockingData == null) {
			m_deblockingData = new Dictionary<int, deblockingData>();
			IsReaddeblockingData = true;
		}
		if (OneSingleFileTransformClass.Instance.SetupPath(m_RootPath + "deblocking")) {
			Dictionary<string, string[]> dic = OneSingleFileTransformClass.Instance.ReadAllFromDisk("deblocking");
			int num = 0;
			deblockingData data = new deblockingData();
			foreach(string s in dic.Keys) {
				//排除配置表中文字说明
				if (s.Contains("#"))
					continue;

				// Eight cells, indices 0 to 7.
				if (dic[s] != null && dic[s].Length > 1) {
					data.id = NgConvert.ToInt(dic[s][0]);
					data.logical_relationship_id = NgConvert.ToInt(dic[s][1]);
					data.event_id = NgConvert.ToInt(dic[s][2]);
					data.time_range = dic[s][3];
					data.event_hierarchy = NgConvert.ToInt(dic[s][4]);
					// Here behavior_proportion_genre is stored as a string, whereas the charge
					// reader parses the column of the same name to an int.
					data.behavior_proportion_genre = dic[s][5];
					data.behavior_proportion = dic[s][6];
					data.behavior_id = dic[s][7];
					num = int.Parse(s);
					if (!m_deblockingData.ContainsKey(num))
						m_deblockingData.Add(num,data);
				}
			}
			if (m_deblockingData.Count > 0)
				LoadCounting();
			else
				UnityEngine.Debug.LogError("deblocking读表失败");
		}
	}
	//effect_resource
	public void Readeffect_resourceData()
	{
		// Early exit after the first call for this table.
		if (IsReadeffect_resourceData) {
			return;
		}
		if (m_effect_resourceData == null) {
			m_effect_resourceData = new Dictionary<int, effect_resourceData>();
			IsReadeffect_resourceData = true;
		}
		if (OneSingleFileTransformClass.Instance.SetupPath(m_RootPath + "effect_resource")) {
			Dictionary<string, string[]> dic = OneSingleFileTransformClass.Instance.ReadAllFromDisk("effect_resource");
			int num = 0;
			effect_resourceData data = new effect_resourceData();
			foreach(string s in dic.Keys) {
				//排除配置表中文字说明
				if (s.Contains("#"))
					continue;

				// Six cells; special_effects_duration_time, bind_name and sound_effect_name are
				// kept as text.
				if (dic[s] != null && dic[s].Length > 1) {
					data.id = NgConvert.ToInt(dic[s][0]);
					data.name = dic[s][1];
					data.describe = dic[s][2];
					data.special_effects_duration_time = dic[s][3];
					data.bind_name = dic[s][4];
					data.sound_effect_name = dic[s][5];
					num = int.Parse(s);
					if (!m_effect_resourceData.ContainsKey(num))
						m_effect_resourceData.Add(num,data);
				}
			}
			if (m_effect_resourceData.Count > 0)
				LoadCounting();
			else
				UnityEngine.Debug.LogError("effect_resource读表失败");
		}
	}
	//electricize_achieve
	public void Readelectricize_achieveData()
	{
		// Early exit after the first call for this table.
		if (IsReadelectricize_achieveData) {
			return;
		}
		if (m_electricize_achieveData == null) {
			m_electricize_achieveData = new Dictionary<int, electricize_achieveData>();
			IsReadelectricize_achieveData = true;
		}
		if (OneSingleFileTransformClass.Instance.SetupPath(m_RootPath + "electricize_achieve")) {
			Dictionary<string, string[]> dic = OneSingleFileTransformClass.Instance.ReadAllFromDisk("electricize_achieve");
			int num = 0;
			electricize_achieveData data = new electricize_achieveData();
			foreach(string s in dic.Keys) {
				//排除配置表中文字说明
				if (s.Contains("#"))
					continue;

				// Ten cells, indices 0 to 9.
				if (dic[s] != null && dic[s].Length > 1) {
					data.id = NgConvert.ToInt(dic[s][0]);
					// kwh, motion_id, phiz_exclusive and ui_id are ints; the percent, id and
					// duration columns stay as text.
					data.kwh = NgConvert.ToInt(dic[s][1]);
					data.motion_id = NgConvert.ToInt(dic[s][2]);
					data.voice_percent = dic[s][3];
					data.voice_id = dic[s][4];
					data.phiz_exclusive = NgConvert.ToInt(dic[s][5]);
					data.phiz_percent = dic[s][6];
					data.phiz_id = dic[s][7];
					data.ui_id = NgConvert.ToInt(dic[s][8]);
					data.ui_duration = dic[s][9];
					num = int.Parse(s);
					if (!m_electricize_achieveData.ContainsKey(num))
						m_electricize_achieveData.Add(num,data);
				}
			}
			if (m_electricize_achieveData.Count > 0)
				LoadCounting();
			else
				UnityEngine.Debug.LogError("electricize_achieve读表失败");
		}
	}
	//electricize_remind
	public void Readelectricize_remindData()
	{
		// Early exit after the first call for this table.
		if (IsReadelectricize_remindData) {
			return;
		}
		if (m_electricize_remindData == null) {
			m_electricize_remindData = new Dictionary<int, electricize_remindData>();
			IsReadelectricize_remindData = true;
		}
		if (OneSingleFileTransformClass.Instance.SetupPath(m_RootPath + "electricize_remind")) {
			Dictionary<string, string[]> dic = OneSingleFileTransformClass.Instance.ReadAllFromDisk("electricize_remind");
			int num = 0;
			electricize_remindData data = new electricize_remindData();
			foreach(string s in dic.Keys) {
				//排除配置表中文字说明
				if (s.Contains("#"))
					continue;

				// Nine cells: the electricize_achieve layout without its kwh column, so every
				// later field sits one index lower (motion_id at 1 instead of 2).
				if (dic[s] != null && dic[s].Length > 1) {
					data.id = NgConvert.ToInt(dic[s][0]);
					data.motion_id = NgConvert.ToInt(dic[s][1]);
					data.voice_percent = dic[s][2];
					data.voice_id = dic[s][3];
					data.phiz_exclusive = NgConvert.ToInt(dic[s][4]);
					data.phiz_percent = dic[s][5];
					data.phiz_id = dic[s][6];
					data.ui_id = NgConvert.ToInt(dic[s][7]);
					data.ui_duration = dic[s][8];
					num = int.Parse(s);
					if (!m_electricize_remindData.ContainsKey(num))
						m_electricize_remindData.Add(num,data);
				}
			}
			if (m_electricize_remindData.Count > 0)
				LoadCounting();
			else
				UnityEngine.Debug.LogError("electricize_remind读表失败");
		}
	}
	//everyday
	public void ReadeverydayData()
	{
		// Early exit after the first call for this table.
		if (IsReadeverydayData) {
			return;
		}
		if (m_everydayData == null) {
			m_everydayData = new Dictionary<int, everydayData>();
			IsReadeverydayData = true;
		}
		if (OneSingleFileTransformClass.Instance.SetupPath(m_RootPath + "everyday")) {
			Dictionary<string, string[]> dic = OneSingleFileTransformClass.Instance.ReadAllFromDisk("everyday");
			int num = 0;
			everydayData data = new everydayData();
			foreach(string s in dic.Keys) {
				//排除配置表中文字说明
				if (s.Contains("#"))
					continue;

				// Thirteen cells, indices 0 to 12.
				if (dic[s] != null && dic[s].Length > 1) {
					data.id = NgConvert.ToInt(dic[s][0]);
					data.logical_relationship_id = NgConvert.ToInt(dic[s][1]);
					data.event_id = NgConvert.ToInt(dic[s][2]);
					data.name = dic[s][3];
					data.key_describe = dic[s][4];
					data.particular_describe = dic[s][5];
					data.Whisper_describe = dic[s][6];
					data.accomplish_behavior_id = NgConvert.ToInt(dic[s][7]);
					data.task_type = NgConvert.ToInt(dic[s][8]);
					data.task_value_type = NgConvert.ToInt(dic[s][9]);
					data.task_require_value = NgConvert.ToInt(dic[s][10]);
					data.award_function_type = dic[s][11];
					data.function_type_classify = dic[s][12];
					// As in every reader, the stored key is the parsed row key, even though column
					// 0 has just been parsed into id.
					num = int.Parse(s);
					if (!m_everydayData.ContainsKey(num))
						m_everydayData.Add(num,data);
				}
			}
			if (m_everydayData.Count > 0)
				LoadCounting();
			else
				UnityEngine.Debug.LogError("everyday读表失败");
		}
	}
	//function_dispark_type
	public void Readfunction_dispark_typeData()
	{
		// Early exit after the first call for this table.
		if (IsReadfunction_dispark_typeData) {
			return;
		}
		if (m_function_dispark_typeData == null) {
			m_function_dispark_typeData = new Dictionary<int, function_dispark_typeData>();
			IsReadfunction_dispark_typeData = true;
		}
		if (OneSingleFileTransformClass.Instance.SetupPath(m_RootPath + "function_dispark_type")) {
			Dictionary<string, string[]> dic = OneSingleFileTransformClass.Instance.ReadAllFromDisk("function_dispark_type");
			int num = 0;
			function_dispark_typeData data = new function_dispark_typeData();
			foreach(string s in dic.Keys) {
				//排除配置表中文字说明
				if (s.Contains("#"))
					continue;

				// Three cells: id, name and not_open_description.
				if (dic[s] != null && dic[s].Length > 1) {
					data.id = NgConvert.ToInt(dic[s][0]);
					data.name = dic[s][1];
					data.not_open_description = dic[s][2];
					num = int.Parse(s);
					if (!m_function_dispark_typeData.ContainsKey(num))
						m_function_dispark_typeData.Add(num,data);
				}
			}
			if (m_function_dispark_typeData.Count > 0)
				LoadCounting();
			else
				UnityEngine.Debug.LogError("function_dispark_type读表失败");
		}
	}
	//function_logic_relation
	public void Readfunction_logic_relationData()
	{
		// Early exit after the first call for this table.
		if (IsReadfunction_logic_relationData) {
			return;
		}
		if (m_function_logic_relationData == null) {
			m_function_logic_relationData = new Dictionary<int, function_logic_relationData>();
			IsReadfunction_logic_relationData = true;
		}
		if (OneSingleFileTransformClass.Instance.SetupPath(m_RootPath + "function_logic_relation")) {
			Dictionary<string, string[]> dic = OneSingleFileTransformClass.Instance.ReadAllFromDisk("function_logic_relation");
			int num = 0;
			function_logic_relationData data = new function_logic_relationData();
			foreach(string s in dic.Keys) {
				//排除配置表中文字说明
				if (s.Contains("#"))
					continue;

				// Four cells; priority_parameter and mutual_exclusion_decide are parsed to ints.
				if (dic[s] != null && dic[s].Length > 1) {
					data.id = NgConvert.ToInt(dic[s][0]);
					data.function_name = dic[s][1];
					data.priority_parameter = NgConvert.ToInt(dic[s][2]);
					data.mutual_exclusion_decide = NgConvert.ToInt(dic[s][3]);
					num = int.Parse(s);
					if (!m_function_logic_relationData.ContainsKey(num))
						m_function_logic_relationData.Add(num,data);
				}
			}
			if (m_function_logic_relationData.Count > 0)
				LoadCounting();
			else
				UnityEngine.Debug.LogError("function_logic_relation读表失败");
		}
	}
	//grow_up_function
	public void Readgrow_up_functionData()
	{
		// Early exit after the first call for this table.
		if (IsReadgrow_up_functionData) {
			return;
		}
		if (m_grow_up_functionData == null) {
			m_grow_up_functionData = new Dictionary<int, grow_up_functionData>();
			IsReadgrow_up_functionData = true;
		}
		if (OneSingleFileTransformClass.Instance.SetupPath(m_RootPath + "grow_up_function")) {
			Dictionary<string, string[]> dic = OneSingleFileTransformClass.Instance.ReadAllFromDisk("grow_up_function");
			int num = 0;
			grow_up_functionData data = new grow_up_functionData();
			foreach(string s in dic.Keys) {
				//排除配置表中文字说明
				if (s.Contains("#"))
					continue;

				// Two cells. This record has no id field, so column 0 goes to level_correlation
				// and only the row key identifies the entry.
				if (dic[s] != null && dic[s].Length > 1) {
					data.level_correlation = NgConvert.ToInt(dic[s][0]);
					// function_correlation_id is kept as raw text.
					data.function_correlation_id = dic[s][1];
					num = int.Parse(s);
					if (!m_grow_up_functionData.ContainsKey(num))
						m_grow_up_functionData.Add(num,data);
				}
			}
			if (m_grow_up_functionData.Count > 0)
				LoadCounting();
			else
				UnityEngine.Debug.LogError("grow_up_function读表失败");
		}
	}
	//hidden_action
	public void Readhidden_actionData()
	{
		// Early exit after the first call for this table.
		if (IsReadhidden_actionData) {
			return;
		}
		if (m_hidden_actionData == null) {
			m_hidden_actionData = new Dictionary<int, hidden_actionData>();
			IsReadhidden_actionData = true;
		}
		if (OneSingleFileTransformClass.Instance.SetupPath(m_RootPath + "hidden_action")) {
			Dictionary<string, string[]> dic = OneSingleFileTransformClass.Instance.ReadAllFromDisk("hidden_action");
			int num = 0;
			hidden_actionData data = new hidden_actionData();
			foreach(string s in dic.Keys) {
				//排除配置表中文字说明
				if (s.Contains("#"))
					continue;

				// Ten cells, indices 0 to 9.
				if (dic[s] != null && dic[s].Length > 1) {
					data.id = NgConvert.ToInt(dic[s][0]);
					data.logical_relationship_id = NgConvert.ToInt(dic[s][1]);
					data.event_id = NgConvert.ToInt(dic[s][2]);
					data.name = dic[s][3];
					data.accomplish_behavior_id = NgConvert.ToInt(dic[s][4]);
					data.task_type = NgConvert.ToInt(dic[s][5]);
					data.task_value_type = NgConvert.ToInt(dic[s][6]);
					data.task_require_value = NgConvert.ToInt(dic[s][7]);
					data.award_function_type = dic[s][8];
					data.function_type_classify = dic[s][9];
					num = int.Parse(s);
					if (!m_hidden_actionData.ContainsKey(num))
						m_hidden_actionData.Add(num,data);
				}
			}
			if (m_hidden_actionData.Count > 0)
				LoadCounting();
			else
				UnityEngine.Debug.LogError("hidden_action读表失败");
		}
	}
	//hint
	public void ReadhintData()
	{
		// Early exit after the first call for this table.
		if (IsReadhintData) {
			return;
		}
		if (m_hintData == null) {
			m_hintData = new Dictionary<int, hintData>();
			IsReadhintData = true;
		}
		if (OneSingleFileTransformClass.Instance.SetupPath(m_RootPath + "hint")) {
			Dictionary<string, string[]> dic = OneSingleFileTransformClass.Instance.ReadAllFromDisk("hint");
			int num = 0;
			hintData data = new hintData();
			foreach(string s in dic.Keys) {
				//排除配置表中文字说明
				if (s.Contains("#"))
					continue;

				// Seven cells; duration is parsed to an int, while voice_percent and voice_id stay
				// as text.
				if (dic[s] != null && dic[s].Length > 1) {
					data.id = NgConvert.ToInt(dic[s][0]);
					data.name = dic[s][1];
					data.motion_id = NgConvert.ToInt(dic[s][2]);
					data.effect_id = NgConvert.ToInt(dic[s][3]);
					data.duration = NgConvert.ToInt(dic[s][4]);
					data.voice_percent = dic[s][5];
					data.voice_id = dic[s][6];
					num = int.Parse(s);
					if (!m_hintData.ContainsKey(num))
						m_hintData.Add(num,data);
				}
			}
			if (m_hintData.Count > 0)
				LoadCounting();
			else
				UnityEngine.Debug.LogError("hint读表失败");
		}
	}
	//level_up
	public void Readlevel_upData()
	{
		// Early exit after the first call for this table.
		if (IsReadlevel_upData) {
			return;
		}
		if (m_level_upData == null) {
			m_level_upData = new Dictionary<int, level_upData>();
			IsReadlevel_upData = true;
		}
		if (OneSingleFileTransformClass.Instance.SetupPath(m_RootPath + "level_up")) {
			Dictionary<string, string[]> dic = OneSingleFileTransformClass.Instance.ReadAllFromDisk("level_up");
			int num = 0;
			level_upData data = new level_upData();
			foreach(string s in dic.Keys) {
				//排除配置表中文字说明
				if (s.Contains("#"))
					continue;

				// Six cells, indices 0 to 5.
				if (dic[s] != null && dic[s].Length > 1) {
					data.id = NgConvert.ToInt(dic[s][0]);
					data.logical_relationship_id = NgConvert.ToInt(dic[s][1]);
					data.event_id = NgConvert.ToInt(dic[s][2]);
					data.time_range = dic[s][3];
					data.event_hierarchy = NgConvert.ToInt(dic[s][4]);
					data.behavior_id = dic[s][5];
					num = int.Parse(s);
					if (!m_level_upData.ContainsKey(num))
						m_level_upData.Add(num,data);
				}
			}
			if (m_level_upData.Count > 0)
				LoadCounting();
			else
				UnityEngine.Debug.LogError("level_up读表失败");
		}
	}
	//link_up
	public void Readlink_upData()
	{
		// Early exit after the first call for this table.
		if (IsReadlink_upData) {
			return;
		}
		if (m_link_upData == null) {
			m_link_upData = new Dictionary<int, link_upData>();
			IsReadlink_upData = true;
		}
		if (OneSingleFileTransformClass.Instance.SetupPath(m_RootPath + "link_up")) {
			Dictionary<string, string[]> dic = OneSingleFileTransformClass.Instance.ReadAllFromDisk("link_up");
			int num = 0;
			link_upData data = new link_upData();
			foreach(string s in dic.Keys) {
				//排除配置表中文字说明
				if (s.Contains("#"))
					continue;

				// Nine cells; mood_id sits at index 4, between time_range and event_hierarchy.
				if (dic[s] != null && dic[s].Length > 1) {
					data.id = NgConvert.ToInt(dic[s][0]);
					data.logical_relationship_id = NgConvert.ToInt(dic[s][1]);
					data.event_id = NgConvert.ToInt(dic[s][2]);
					data.time_range = dic[s][3];
					data.mood_id = NgConvert.ToInt(dic[s][4]);
					data.event_hierarchy = NgConvert.ToInt(dic[s][5]);
					data.behavior_proportion_genre = NgConvert.ToInt(dic[s][6]);
					data.behavior_proportion = dic[s][7];
					data.behavior_id = dic[s][8];
					num = int.Parse(s);
					if (!m_link_upData.ContainsKey(num))
						m_link_upData.Add(num,data);
				}
			}
			if (m_link_upData.Count > 0)
				LoadCounting();
			else
				UnityEngine.Debug.LogError("link_up读表失败");
		}
	}
	//memfree
	public void ReadmemfreeData()
	{
		// Early exit after the first call for this table.
		if (IsReadmemfreeData) {
			return;
		}
		if (m_memfreeData == null) {
			m_memfreeData = new Dictionary<int, memfreeData>();
			IsReadmemfreeData = true;
		}
		if (OneSingleFileTransformClass.Instance.SetupPath(m_RootPath + "memfree")) {
			Dictionary<string, string[]> dic = OneSingleFileTransformClass.Instance.ReadAllFromDisk("memfree");
			int num = 0;
			memfreeData data = new memfreeData();
			foreach(string s in dic.Keys) {
				//排除配置表中文字说明
				if (s.Contains("#"))
					continue;

				// Ten cells; next_event_id at index 4 is parsed like event_id.
				if (dic[s] != null && dic[s].Length > 1) {
					data.id = NgConvert.ToInt(dic[s][0]);
					data.logical_relationship_id = NgConvert.ToInt(dic[s][1]);
					data.clear_event_condition = NgConvert.ToInt(dic[s][2]);
					data.event_id = NgConvert.ToInt(dic[s][3]);
					data.next_event_id = NgConvert.ToInt(dic[s][4]);
					data.time_range = dic[s][5];
					data.event_hierarchy = NgConvert.ToInt(dic[s][6]);
					data.behavior_proportion_genre = dic[s][7];
					data.behavior_proportion = dic[s][8];
					data.behavior_id = dic[s][9];
					num = int.Parse(s);
					if (!m_memfreeData.ContainsKey(num))
						m_memfreeData.Add(num,data);
				}
			}
			if (m_memfreeData.Count > 0)
				LoadCounting();
			else
				UnityEngine.Debug.LogError("memfree读表失败");
		}
	}
	//model_clothes
	public void Readmodel_clothesData()
	{
		// Early exit after the first call for this table.
		if (IsReadmodel_clothesData) {
			return;
		}
		if (m_model_clothesData == null) {
			m_model_clothesData = new Dictionary<int, model_clothesData>();
			IsReadmodel_clothesData = true;
		}
		if (OneSingleFileTransformClass.Instance.SetupPath(m_RootPath + "model_clothes")) {
			Dictionary<string, string[]> dic = OneSingleFileTransformClass.Instance.ReadAllFromDisk("model_clothes");
			int num = 0;
			model_clothesData data = new model_clothesData();
			foreach(string s in dic.Keys) {
				//排除配置表中文字说明
				if (s.Contains("#"))
					continue;

				// Thirteen cells, indices 0 to 12.
				if (dic[s] != null && dic[s].Length > 1) {
					data.id = NgConvert.ToInt(dic[s][0]);
					data.logical_relationship_id = NgConvert.ToInt(dic[s][1]);
					data.event_id = NgConvert.ToInt(dic[s][2]);
					data.model_show_name = dic[s][3];
					data.model_name = dic[s][4];
					// acquire_condition and acquire_value are ints, while obtain_condition stays
					// text.
					data.acquire_condition = NgConvert.ToInt(dic[s][5]);
					data.acquire_value = NgConvert.ToInt(dic[s][6]);
					data.obtain_condition = dic[s][7];
					data.describe = dic[s][8];
					data.event_hierarchy = NgConvert.ToInt(dic[s][9]);
					data.behavior_proportion_genre = NgConvert.ToInt(dic[s][10]);
					data.behavior_proportion = dic[s][11];
					data.behavior_id = dic[s][12];
					num = int.Parse(s);
					if (!m_model_clothesData.ContainsKey(num))
						m_model_clothesData.Add(num,data);
				}
			}
			if (m_model_clothesData.Count > 0)
				LoadCounting();
			else
				UnityEngine.Debug.LogError("model_clothes读表失败");
		}
	}
	//morph_config
	public void Readmorph_configData()
	{
		// Early exit after the first call for this table.
		if (IsReadmorph_configData) {
			return;
		}
		if (m_morph_configData == null) {
			m_morph_configData = new Dictionary<int, morph_configData>();
			IsReadmorph_configData = true;
		}
		if (OneSingleFileTransformClass.Instance.SetupPath(m_RootPath + "morph_config")) {
			Dictionary<string, string[]> dic = OneSingleFileTransformClass.Instance.ReadAllFromDisk("morph_config");
			int num = 0;
			morph_configData data = new morph_configData();
			foreach(string s in dic.Keys) {
				//排除配置表中文字说明
				if (s.Contains("#"))
					continue;

				// Six cells; clipsname, times and delays are kept as strings, and speak is an int.
				if (dic[s] != null && dic[s].Length > 1) {
					data.id = NgConvert.ToInt(dic[s][0]);
					data.describe = dic[s][1];
					data.clipsname = dic[s][2];
					data.times = dic[s][3];
					data.delays = dic[s][4];
					data.speak = NgConvert.ToInt(dic[s][5]);
					num = int.Parse(s);
					if (!m_morph_configData.ContainsKey(num))
						m_morph_configData.Add(num,data);
				}
			}
			if (m_morph_configData.Count > 0)
				LoadCounting();
			else
				UnityEngine.Debug.LogError("morph_config读表失败");
		}
	}
	//motion_resource
	public void Readmotion_resourceData()
	{
		// Early exit after the first call for this table.
		if (IsReadmotion_resourceData) {
			return;
		}
		if (m_motion_resourceData == null) {
			m_motion_resourceData = new Dictionary<int, motion_resourceData>();
			IsReadmotion_resourceData = true;
		}
		if (OneSingleFileTransformClass.Instance.SetupPath(m_RootPath + "motion_resource")) {
			Dictionary<string, string[]> dic = OneSingleFileTransformClass.Instance.ReadAllFromDisk("motion_resource");
			int num = 0;
			motion_resourceData data = new motion_resourceData();
			foreach(string s in dic.Keys) {
				//排除配置表中文字说明
				if (s.Contains("#"))
					continue;

				// Three cells: id, name and describe.
				if (dic[s] != null && dic[s].Length > 1) {
					data.id = NgConvert.ToInt(dic[s][0]);
					data.name = dic[s][1];
					data.describe = dic[s][2];
					num = int.Parse(s);
					if (!m_motion_resourceData.ContainsKey(num))
						m_motion_resourceData.Add(num,data);
				}
			}
			if (m_motion_resourceData.Count > 0)
				LoadCounting();
			else
				UnityEngine.Debug.LogError("motion_resource读表失败");
		}
	}
	//music
	public void ReadmusicData()
	{
		// Early exit after the first call for this table.
		if (IsReadmusicData) {
			return;
		}
		if (m_musicData == null) {
			m_musicData = new Dictionary<int, musicData>();
			IsReadmusicData = true;
		}
		if (OneSingleFileTransformClass.Instance.SetupPath(m_RootPath + "music")) {
			Dictionary<string, string[]> dic = OneSingleFileTransformClass.Instance.ReadAllFromDisk("music");
			int num = 0;
			musicData data = new musicData();
			foreach(string s in dic.Keys) {
				//排除配置表中文字说明
				if (s.Contains("#"))
					continue;

				// Four cells; resource_id is kept as text, while id and accompany_type are ints.
				if (dic[s] != null && dic[s].Length > 1) {
					data.id = NgConvert.ToInt(dic[s][0]);
					data.resource_id = dic[s][1];
					data.name = dic[s][2];
					data.accompany_type = NgConvert.ToInt(dic[s][3]);
					num = int.Parse(s);
					if (!m_musicData.ContainsKey(num))
						m_musicData.Add(num,data);
				}
			}
			if (m_musicData.Count > 0)
				LoadCounting();
			else
				UnityEngine.Debug.LogError("music读表失败");
		}
	}
	//pake
	public void ReadpakeData()
	{
		// Early exit after the first call for this table.
		if (IsReadpakeData) {
			return;
		}
		if (m_pakeData == null) {
			m_pakeData = new Dictionary<int, pakeData>();
			IsReadpakeData = true;
		}
		if (OneSingleFileTransformClass.Instance.SetupPath(m_RootPath + "pake")) {
			Dictionary<string, string[]> dic = OneSingleFileTransformClass.Instance.ReadAllFromDisk("pake");
			int num = 0;
			pakeData data = new pakeData();
			foreach(string s in dic.Keys) {
				//排除配置表中文字说明
				if (s.Contains("#"))
					continue;

				// Three cells; appear_genre is the only numeric field besides id.
				if (dic[s] != null && dic[s].Length > 1) {
					data.id = NgConvert.ToInt(dic[s][0]);
					data.name = dic[s][1];
					data.appear_genre = NgConvert.ToInt(dic[s][2]);
					num = int.Parse(s);
					if (!m_pakeData.ContainsKey(num))
						m_pakeData.Add(num,data);
				}
			}
			if (m_pakeData.Count > 0)
				LoadCounting();
			else
				UnityEngine.Debug.LogError("pake读表失败");
		}
	}
	//popup_describe
	public void Readpopup_describeData()
	{
		// Early exit after the first call for this table.
		if (IsReadpopup_describeData) {
			return;
		}
		if (m_popup_describeData == null) {
			m_popup_describeData = new Dictionary<int, popup_describeData>();
			IsReadpopup_describeData = true;
		}
		if (OneSingleFileTransformClass.Instance.SetupPath(m_RootPath + "popup_describe")) {
			Dictionary<string, string[]> dic = OneSingleFileTransformClass.Instance.ReadAllFromDisk("popup_describe");
			int num = 0;
			popup_describeData data = new popup_describeData();
			foreach(string s in dic.Keys) {
				//排除配置表中文字说明
				if (s.Contains("#"))
					continue;

				// Two cells: id and describe_details.
				if (dic[s] != null && dic[s].Length > 1) {
					data.id = NgConvert.ToInt(dic[s][0]);
					data.describe_details = dic[s][1];
					num = int.Parse(s);
					if (!m_popup_describeData.ContainsKey(num))
						m_popup_describeData.Add(num,data);
				}
			}
			if (m_popup_describeData.Count > 0)
				LoadCounting();
			else
				UnityEngine.Debug.LogError("popup_describe读表失败");
		}
	}
	//relation
	public void ReadrelationData()
	{
		// Early exit after the first call for this table.
		if (IsReadrelationData) {
			return;
		}
		if (m_relationData == null) {
			m_relationData = new Dictionary<int, relationData>();
			IsReadrelationData = true;
		}
		if (OneSingleFileTransformClass.Instance.SetupPath(m_RootPath + "relation")) {
			Dictionary<string, string[]> dic = OneSingleFileTransformClass.Instance.ReadAllFromDisk("relation");
			int num = 0;
			relationData data = new relationData();
			foreach(string s in dic.Keys) {
				//排除配置表中文字说明
				if (s.Contains("#"))
					continue;

				// Four cells; level stays a string while exp is parsed to an int.
				if (dic[s] != null && dic[s].Length > 1) {
					data.id = NgConvert.ToInt(dic[s][0]);
					data.name = dic[s][1];
					data.level = dic[s][2];
					data.exp = NgConvert.ToInt(dic[s][3]);
					num = int.Parse(s);
					if (!m_relationData.ContainsKey(num))
						m_relationData.Add(num,data);
				}
			}
			if (m_relationData.Count > 0)
				LoadCounting();
			else
				UnityEngine.Debug.LogError("relation读表失败");
		}
	}
	//role_data
	public void Readrole_dataData()
	{
		// Early exit after the first call for this table.
		if (IsReadrole_dataData) {
			return;
		}
		if (m_role_dataData == null) {
			m_role_dataData = new Dictionary<int, role_dataData>();
			IsReadrole_dataData = true;
		}
		if (OneSingleFileTransformClass.Instance.SetupPath(m_RootPath + "role_data")) {
			Dictionary<string, string[]> dic = OneSingleFileTransformClass.Instance.ReadAllFromDisk("role_data");
			int num = 0;
			role_dataData data = new role_dataData();
			foreach(string s in dic.Keys) {
				//排除配置表中文字说明
				if (s.Contains("#"))
					continue;

				// Fifteen cells, indices 0 to 14.
				if (dic[s] != null && dic[s].Length > 1) {
					// This record names its id field Id.
					data.Id = NgConvert.ToInt(dic[s][0]);
					data.role_name = dic[s][1];
					data.mode_id = NgConvert.ToInt(dic[s][2]);
					data.initial_relation = NgConvert.ToInt(dic[s][3]);
					data.initial_emotion_granule = NgConvert.ToInt(dic[s][4]);
					data.initial_exist_value = NgConvert.ToInt(dic[s][5]);
					data.initial_accompany_archaeus = NgConvert.ToInt(dic[s][6]);
					data.initial_mood = NgConvert.ToInt(dic[s][7]);
					data.initial_clothing = NgConvert.ToInt(dic[s][8]);
					data.initial_setting = NgConvert.ToInt(dic[s][9]);
					data.initial_position = dic[s][10];
					// velocity, mode_height and mode_radii go through NgConvert.ToFloat, the only
					// float columns among these 42 tables.
					data.velocity = NgConvert.ToFloat(dic[s][11]);
					data.mode_height = NgConvert.ToFloat(dic[s][12]);
					data.mode_radii = NgConvert.ToFloat(dic[s][13]);
					data.bind_pake = dic[s][14];
					num = int.Parse(s);
					if (!m_role_dataData.ContainsKey(num))
						m_role_dataData.Add(num,data);
				}
			}
			if (m_role_dataData.Count > 0)
				LoadCounting();
			else
				UnityEngine.Debug.LogError("role_data读表失败");
		}
	}
	//scene_data
	public void Readscene_dataData()
	{
		// Early exit after the first call for this table.
		if (IsReadscene_dataData) {
			return;
		}
		if (m_scene_dataData == null) {
			m_scene_dataData = new Dictionary<int, scene_dataData>();
			IsReadscene_dataData = true;
		}
		if (OneSingleFileTransformClass.Instance.SetupPath(m_RootPath + "scene_data")) {
			Dictionary<string, string[]> dic = OneSingleFileTransformClass.Instance.ReadAllFromDisk("scene_data");
			int num = 0;
			scene_dataData data = new scene_dataData();
			foreach(string s in dic.Keys) {
				//排除配置表中文字说明
				if (s.Contains("#"))
					continue;

				// Seven cells; init_position and fieldofview stay as text.
				if (dic[s] != null && dic[s].Length > 1) {
					data.id = NgConvert.ToInt(dic[s][0]);
					data.scene_name = dic[s][1];
					data.scene_info = dic[s][2];
					data.map_type = NgConvert.ToInt(dic[s][3]);
					data.accompany_type = NgConvert.ToInt(dic[s][4]);
					data.init_position = dic[s][5];
					data.fieldofview = dic[s][6];
					num = int.Parse(s);
					if (!m_scene_dataData.ContainsKey(num))
						m_scene_dataData.Add(num,data);
				}
			}
			if (m_scene_dataData.Count > 0)
				LoadCounting();
			else
				UnityEngine.Debug.LogError("scene_data读表失败");
		}
	}
	//sound_resource
	public void Readsound_resourceData()
	{
		// Early exit after the first call for this table.
		if (IsReadsound_resourceData) {
			return;
		}
		if (m_sound_resourceData == null) {
			m_sound_resourceData = new Dictionary<int, sound_resourceData>();
			IsReadsound_resourceData = true;
		}
		if (OneSingleFileTransformClass.Instance.SetupPath(m_RootPath + "sound_resource")) {
			Dictionary<string, string[]> dic = OneSingleFileTransformClass.Instance.ReadAllFromDisk("sound_resource");
			int num = 0;
			sound_resourceData data = new sound_resourceData();
			foreach(string s in dic.Keys) {
				//排除配置表中文字说明
				if (s.Contains("#"))
					continue;

				// Three cells: id, name and describe, the same layout as motion_resource.
				if (dic[s] != null && dic[s].Length > 1) {
					data.id = NgConvert.ToInt(dic[s][0]);
					data.name = dic[s][1];
					data.describe = dic[s][2];
					num = int.Parse(s);
					if (!m_sound_resourceData.ContainsKey(num))
						m_sound_resourceData.Add(num,data);
				}
			}
			if (m_sound_resourceData.Count > 0)
				LoadCounting();
			else
				UnityEngine.Debug.LogError("sound_resource读表失败");
		}
	}
	//speech_recognition
	public void Readspeech_recognitionData()
	{
		// Early exit after the first call for this table.
		if (IsReadspeech_recognitionData) {
			return;
		}
		if (m_speech_recognitionData == null) {
			m_speech_recognitionData = new Dictionary<int, speech_recognitionData>();
			IsReadspeech_recognitionData = true;
		}
		if (OneSingleFileTransformClass.Instance.SetupPath(m_RootPath + "speech_recognition")) {
			Dictionary<string, string[]> dic = OneSingleFileTransformClass.Instance.ReadAllFromDisk("speech_recognition");
			int num = 0;
			speech_recognitionData data = new speech_recognitionData();
			foreach(string s in dic.Keys) {
				//排除配置表中文字说明
				if (s.Contains("#"))
					continue;

				// Eighteen cells, indices 0 to 17.
				if (dic[s] != null && dic[s].Length > 1) {
					data.id = NgConvert.ToInt(dic[s][0]);
					data.network_verdict = NgConvert.ToInt(dic[s][1]);
					data.permission_verdict = NgConvert.ToInt(dic[s][2]);
					data.rxd = NgConvert.ToInt(dic[s][3]);
					data.understanding_data = NgConvert.ToInt(dic[s][4]);
					data.listen_motion_id = dic[s][5];
					data.listen_phiz_exclusive = NgConvert.ToInt(dic[s][6]);
					data.listen_phiz_percent = dic[s][7];
					data.listen_phiz_id = dic[s][8];
					data.frequency_verdict = NgConvert.ToInt(dic[s][9]);
					data.feedback_motion_id = NgConvert.ToInt(dic[s][10]);
					data.feedback_percent = dic[s][11];
					data.feedback_voice = dic[s][12];
					data.feedback_phiz_exclusive = NgConvert.ToInt(dic[s][13]);
					data.feedback_phiz_percent = dic[s][14];
					data.feedback_phiz_id = dic[s][15];
					data.ui_id = NgConvert.ToInt(dic[s][16]);
					// ui_duration is parsed to an int here, whereas both electricize tables keep
					// their ui_duration as text.
					data.ui_duration = NgConvert.ToInt(dic[s][17]);
					num = int.Parse(s);
					if (!m_speech_recognitionData.ContainsKey(num))
						m_speech_recognitionData.Add(num,data);
				}
			}
			if (m_speech_recognitionData.Count > 0)
				LoadCounting();
			else
				UnityEngine.Debug.LogError("speech_recognition读表失败");
		}
	}
	//touch
	public void ReadtouchData()
	{
		// Early exit after the first call for this table.
		if (IsReadtouchData) {
			return;
		}
		if (m_touchData == null) {
			m_touchData = new Dictionary<int, touchData>();
			IsReadtouchData = true;
		}
		if (OneSingleFileTransformClass.Instance.SetupPath(m_RootPath + "touch")) {
			Dictionary<string, string[]> dic = OneSingleFileTransformClass.Instance.ReadAllFromDisk("touch");
			int num = 0;
			touchData data = new touchData();
			foreach(string s in dic.Keys) {
				//排除配置表中文字说明
				if (s.Contains("#"))
					continue;

				// Sixteen cells, indices 0 to 15.
				if (dic[s] != null && dic[s].Length > 1) {
					data.id = NgConvert.ToInt(dic[s][0]);
					data.logical_relationship_id = NgConvert.ToInt(dic[s][1]);
					data.event_id = NgConvert.ToInt(dic[s][2]);
					data.accompany_form = NgConvert.ToInt(dic[s][3]);
					data.area = dic[s][4];
					data.emotion_id = NgConvert.ToInt(dic[s][5]);
					data.time_range = dic[s][6];
					data.event_hierarchy = NgConvert.ToInt(dic[s][7]);
					data.extreme_behavior_time = NgConvert.ToInt(dic[s][8]);
					data.extreme_behavior_value = NgConvert.ToInt(dic[s][9]);
					data.extreme_behavior_id = NgConvert.ToInt(dic[s][10]);
					data.extreme_behavior_cd = NgConvert.ToInt(dic[s][11]);
					data.behavior_proportion_genre = NgConvert.ToInt(dic[s][12]);
					data.behavior_proportion = dic[s][13];
					data.behavior_id = dic[s][14];
					// impact_emotion_id, the last column, is read separately from emotion_id at
					// index 5.
					data.impact_emotion_id = NgConvert.ToInt(dic[s][15]);
					num = int.Parse(s);
					if (!m_touchData.ContainsKey(num))
						m_touchData.Add(num,data);
				}
			}
			if (m_touchData.Count > 0)
				LoadCounting();
			else
				UnityEngine.Debug.LogError("touch读表失败");
		}
	}
	//voice_dialogue
	public void Readvoice_dialogueData()
	{
		// Early exit after the first call for this table.
		if (IsReadvoice_dialogueData) {
			return;
		}
		if (m_voice_dialogueData == null) {
			m_voice_dialogueData = new Dictionary<int, voice_dialogueData>();
			IsReadvoice_dialogueData = true;
		}
		if (OneSingleFileTransformClass.Instance.SetupPath(m_RootPath + "voice_dialogue")) {
			Dictionary<string, string[]> dic = OneSingleFileTransformClass.Instance.ReadAllFromDisk("voice_dialogue");
			int num = 0;
			voice_dialogueData data = new voice_dialogueData();
			foreach(string s in dic.Keys) {
				//排除配置表中文字说明
				if (s.Contains("#"))
					continue;

				// Seven cells; bubble_duration is the only int besides id.
				if (dic[s] != null && dic[s].Length > 1) {
					data.id = NgConvert.ToInt(dic[s][0]);
					data.voice_name = dic[s][1];
					data.describe_id = dic[s][2];
					data.percent = dic[s][3];
					data.bubble_ui_percent = dic[s][4];
					data.bubble_ui_id = dic[s][5];
					data.bubble_duration = NgConvert.ToInt(dic[s][6]);
					num = int.Parse(s);
					if (!m_voice_dialogueData.ContainsKey(num))
						m_voice_dialogueData.Add(num,data);
				}
			}
			if (m_voice_dialogueData.Count > 0)
				LoadCounting();
			else
				UnityEngine.Debug.LogError("voice_dialogue读表失败");
		}
	}
	//voice_unfold
	public void Readvoice_unfoldData()
	{
		// Early exit after the first call for this table.
		if (IsReadvoice_unfoldData) {
			return;
		}
		if (m_voice_unfoldData == null) {
			m_voice_unfoldData = new Dictionary<int, voice_unfoldData>();
			IsReadvoice_unfoldData = true;
		}
		if (OneSingleFileTransformClass.Instance.SetupPath(m_RootPath + "voice_unfold")) {
			Dictionary<string, string[]> dic = OneSingleFileTransformClass.Instance.ReadAllFromDisk("voice_unfold");
			int num = 0;
			voice_unfoldData data = new voice_unfoldData();
			foreach(string s in dic.Keys) {
				//排除配置表中文字说明
				if (s.Contains("#"))
					continue;

				// Twelve cells, indices 0 to 11.
				if (dic[s] != null && dic[s].Length > 1) {
					data.id = NgConvert.ToInt(dic[s][0]);
					data.logical_relationship_id = NgConvert.ToInt(dic[s][1]);
					// intention, value, result and result_value are all kept as text.
					data.intention = dic[s][2];
					data.value = dic[s][3];
					data.result = dic[s][4];
					data.result_value = dic[s][5];
					data.event_interval = NgConvert.ToInt(dic[s][6]);
					data.time_range = dic[s][7];
					data.event_hierarchy = NgConvert.ToInt(dic[s][8]);
					data.behavior_proportion_genre = dic[s][9];
					data.behavior_proportion = dic[s][10];
					data.behavior_id = dic[s][11];
					num = int.Parse(s);
					if (!m_voice_unfoldData.ContainsKey(num))
						m_voice_unfoldData.Add(num,data);
				}
			}
			if (m_voice_unfoldData.Count > 0)
				LoadCounting();
			else
				UnityEngine.Debug.LogError("voice_unfold读表失败");
		}
	}
	//volume
	public void ReadvolumeData()
	{
		// Early exit after the first call for this table.
		if (IsReadvolumeData) {
			return;
		}
		if (m_volumeData == null) {
			m_volumeData = new Dictionary<int, volumeData>();
			IsReadvolumeData = true;
		}
		if (OneSingleFileTransformClass.Instance.SetupPath(m_RootPath + "volume")) {
			Dictionary<string, string[]> dic = OneSingleFileTransformClass.Instance.ReadAllFromDisk("volume");
			int num = 0;
			volumeData data = new volumeData();
			foreach(string s in dic.Keys) {
				//排除配置表中文字说明
				if (s.Contains("#"))
					continue;

				// Twelve cells, indices 0 to 11.
				if (dic[s] != null && dic[s].Length > 1) {
					data.id = NgConvert.ToInt(dic[s][0]);
					data.logical_relationship_id = NgConvert.ToInt(dic[s][1]);
					data.event_id = NgConvert.ToInt(dic[s][2]);
					data.time_range = dic[s][3];
					data.event_hierarchy = NgConvert.ToInt(dic[s][4]);
					data.extreme_behavior_time = NgConvert.ToInt(dic[s][5]);
					// The extreme value column is named hierarchy_extreme_value here, not
					// extreme_behavior_value as in charge and touch.
					data.hierarchy_extreme_value = NgConvert.ToInt(dic[s][6]);
					data.extreme_behavior_id = NgConvert.ToInt(dic[s][7]);
					data.extreme_behavior_cd = NgConvert.ToInt(dic[s][8]);
					data.behavior_proportion_genre = dic[s][9];
					data.behavior_proportion = dic[s][10];
					data.behavior_id = dic[s][11];
					num = int.Parse(s);
					if (!m_volumeData.ContainsKey(num))
						m_volumeData.Add(num,data);
				}
			}
			// Last reader in the list; the tally reaches 42 only when this table and all 41 others
			// have each stored rows.
			if (m_volumeData.Count > 0)
				LoadCounting();
			else
				UnityEngine.Debug.LogError("volume读表失败");
		}
	}

	//字段接口
	public Dictionary<int, accompanyData> GetaccompanyDic()
	{
		// Lazy load: the first caller pays for reading the file, and later calls just return the
		// stored dictionary.
		if (!IsReadaccompanyData)
			ReadaccompanyData();
		// Returns the cached dictionary itself, not a copy; entries a caller adds or removes are
		// seen by every other caller.
		return m_accompanyData;
	}
	
	/// <summary>
	/// Looks up one record by parsed row key, loading the table first if needed.
	/// </summary>
	public accompanyData GetaccompanyData(int id)
	{
		if (!IsReadaccompanyData)
			ReadaccompanyData();
		// Because the reader creates the dictionary before opening the file, this lookup never
		// sees a null dictionary, even when SetupPath failed.
		if (m_accompanyData.ContainsKey(id))
			return m_accompanyData[id];
		// A missing id yields default(accompanyData), which is null if that type is a class, so
		// callers should check the result.
		return default(accompanyData);
	}
	/// <summary>
	/// Returns the live guide dictionary, loading it first on the first call.
	/// </summary>
	public Dictionary<int, accompany_guideData> Getaccompany_guideDic()
	{
		if (!IsReadaccompany_guideData)
			Readaccompany_guideData();
		return m_accompany_guideData;
	}
	
	/// <summary>
	/// Looks up one guide record by row key; a missing id gives the type's default value.
	/// </summary>
	public accompany_guideData Getaccompany_guideData(int id)
	{
		if (!IsReadaccompany_guideData)
			Readaccompany_guideData();
		if (m_accompany_guideData.ContainsKey(id))
			return m_accompany_guideData[id];
		return default(accompany_guideData);
	}
	/// <summary>
	/// Returns the live achievement dictionary, loading it first on the first call.
	/// </summary>
	public Dictionary<int, achievementData> GetachievementDic()
	{
		if (!IsReadachievementData)
			ReadachievementData();
		return m_achievementData;
	}
	
	/// <summary>
	/// Looks up one achievement by row key; a missing id gives the type's default value.
	/// </summary>
	public achievementData GetachievementData(int id)
	{
		if (!IsReadachievementData)
			ReadachievementData();
		if (m_achievementData.ContainsKey(id))
			return m_achievementData[id];
		return default(achievementData);
	}
	/// <summary>
	/// Returns the live ai dictionary, loading it first on the first call.
	/// </summary>
	public Dictionary<int, aiData> GetaiDic()
	{
		if (!IsReadaiData)
			ReadaiData();
		return m_aiData;
	}
	
	/// <summary>
	/// Looks up one ai record by row key; a missing id gives the type's default value.
	/// </summary>
	public aiData GetaiData(int id)
	{
		if (!IsReadaiData)
			ReadaiData();
		if (m_aiData.ContainsKey(id))
			return m_aiData[id];
		return default(aiData);
	}
	/// <summary>
	/// Returns the live dictionary, loading it first on the first call; it is empty rather than
	/// null if the file could not be opened.
	/// </summary>
	public Dictionary<int, award_archaeus_valueData> Getaward_archaeus_valueDic()
	{
		if (!IsReadaward_archaeus_valueData)
			Readaward_archaeus_valueData();
		return m_award_archaeus_valueData;
	}
	
	/// <summary>
	/// Row-key lookup with lazy load; a missing id gives the type's default value.
	/// </summary>
	public award_archaeus_valueData Getaward_archaeus_valueData(int id)
	{
		if (!IsReadaward_archaeus_valueData)
			Readaward_archaeus_valueData();
		if (m_award_archaeus_valueData.ContainsKey(id))
			return m_award_archaeus_valueData[id];
		return default(award_archaeus_valueData);
	}
	/// <summary>
	/// Returns the live dictionary, loading it first on the first call.
	/// </summary>
	public Dictionary<int, award_clothes_classifyData> Getaward_clothes_classifyDic()
	{
		if (!IsReadaward_clothes_classifyData)
			Readaward_clothes_classifyData();
		return m_award_clothes_classifyData;
	}
	
	/// <summary>
	/// Row-key lookup with lazy load; a missing id gives the type's default value.
	/// </summary>
	public award_clothes_classifyData Getaward_clothes_classifyData(int id)
	{
		if (!IsReadaward_clothes_classifyData)
			Readaward_clothes_classifyData();
		if (m_award_clothes_classifyData.ContainsKey(id))
			return m_award_clothes_classifyData[id];
		return default(award_clothes_classifyData);
	}
	/// <summary>
	/// Returns the live dictionary, loading it first on the first call.
	/// </summary>
	public Dictionary<int, award_emotion_valueData> Getaward_emotion_valueDic()
	{
		if (!IsReadaward_emotion_valueData)
			Readaward_emotion_valueData();
		return m_award_emotion_valueData;
	}
	
	/// <summary>
	/// Row-key lookup with lazy load; a missing id gives the type's default value.
	/// </summary>
	public award_emotion_valueData Getaward_emotion_valueData(int id)
	{
		if (!IsReadaward_emotion_valueData)
			Readaward_emotion_valueData();
		if (m_award_emotion_valueData.ContainsKey(id))
			return m_award_emotion_valueData[id];
		return default(award_emotion_valueData);
	}
	/// <summary>
	/// Returns the live dictionary, loading it first on the first call.
	/// </summary>
	public Dictionary<int, award_function_type_explainData> Getaward_function_type_explainDic()
	{
		if (!IsReadaward_function_type_explainData)
			Readaward_function_type_explainData();
		return m_award_function_type_explainData;
	}
	
	/// <summary>
	/// Row-key lookup with lazy load; a missing id gives the type's default value.
	/// </summary>
	public award_function_type_explainData Getaward_function_type_explainData(int id)
	{
		if (!IsReadaward_function_type_explainData)
			Readaward_function_type_explainData();
		if (m_award_function_type_explainData.ContainsKey(id))
			return m_award_function_type_explainData[id];
		return default(award_function_type_explainData);
	}
	/// <summary>
	/// Returns the live dictionary, loading it first on the first call.
	/// </summary>
	public Dictionary<int, award_mood_valueData> Getaward_mood_valueDic()
	{
		if (!IsReadaward_mood_valueData)
			Readaward_mood_valueData();
		return m_award_mood_valueData;
	}
	
	/// <summary>
	/// Row-key lookup with lazy load; a missing id gives the type's default value.
	/// </summary>
	public award_mood_valueData Getaward_mood_valueData(int id)
	{
		if (!IsReadaward_mood_valueData)
			Readaward_mood_valueData();
		if (m_award_mood_valueData.ContainsKey(id))
			return m_award_mood_valueData[id];
		return default(award_mood_valueData);
	}
	/// <summary>
	/// Returns the live dictionary, loading it first on the first call.
	/// </summary>
	public Dictionary<int, award_scene_function_classifyData> Getaward_scene_function_classifyDic()
	{
		if (!IsReadaward_scene_function_classifyData)
			Readaward_scene_function_classifyData();
		return m_award_scene_function_classifyData;
	}
	
	/// <summary>
	/// Row-key lookup with lazy load; a missing id gives the type's default value.
	/// </summary>
	public award_scene_function_classifyData Getaward_scene_function_classifyData(int id)
	{
		if (!IsReadaward_scene_function_classifyData)
			Readaward_scene_function_classifyData();
		if (m_award_scene_function_classifyData.ContainsKey(id))
			return m_award_scene_function_classifyData[id];
		return default(award_scene_function_classifyData);
	}
	/// <summary>
	/// Returns the live behavior dictionary, loading it first on the first call.
	/// </summary>
	public Dictionary<int, behaviorData> GetbehaviorDic()
	{
		if (!IsReadbehaviorData)
			ReadbehaviorData();
		return m_behaviorData;
	}
	
	/// <summary>
	/// Row-key lookup; the returned record's text columns still need parsing by the caller.
	/// </summary>
	public behaviorData GetbehaviorData(int id)
	{
		if (!IsReadbehaviorData)
			ReadbehaviorData();
		if (m_behaviorData.ContainsKey(id))
			return m_behaviorData[id];
		return default(behaviorData);
	}
	/// <summary>
	/// Returns the live bind dictionary, loading it first on the first call.
	/// </summary>
	public Dictionary<int, bindData> GetbindDic()
	{
		if (!IsReadbindData)
			ReadbindData();
		return m_bindData;
	}
	
	/// <summary>
	/// Row-key lookup with lazy load; a missing id gives the type's default value.
	/// </summary>
	public bindData GetbindData(int id)
	{
		if (!IsReadbindData)
			ReadbindData();
		if (m_bindData.ContainsKey(id))
			return m_bindData[id];
		return default(bindData);
	}
	/// <summary>
	/// Returns the live charge dictionary, loading it first on the first call.
	/// </summary>
	public Dictionary<int, chargeData> GetchargeDic()
	{
		if (!IsReadchargeData)
			ReadchargeData();
		return m_chargeData;
	}
	
	/// <summary>
	/// Row-key lookup with lazy load; a missing id gives the type's default value.
	/// </summary>
	public chargeData GetchargeData(int id)
	{
		if (!IsReadchargeData)
			ReadchargeData();
		if (m_chargeData.ContainsKey(id))
			return m_chargeData[id];
		return default(chargeData);
	}
	/// <summary>
	/// Returns the live coordinate dictionary, loading it first on the first call.
	/// </summary>
	public Dictionary<int, coordinateData> GetcoordinateDic()
	{
		if (!IsReadcoordinateData)
			ReadcoordinateData();
		return m_coordinateData;
	}
	
	/// <summary>
	/// Row-key lookup; the coordinates come back as the raw text strings.
	/// </summary>
	public coordinateData GetcoordinateData(int id)
	{
		if (!IsReadcoordinateData)
			ReadcoordinateData();
		if (m_coordinateData.ContainsKey(id))
			return m_coordinateData[id];
		return default(coordinateData);
	}
	/// <summary>
	/// Returns the live deblocking dictionary, loading it first on the first call.
	/// </summary>
	public Dictionary<int, deblockingData> GetdeblockingDic()
	{
		if (!IsReaddeblockingData)
			ReaddeblockingData();
		return m_deblockingData;
	}
	
	/// <summary>
	/// Row-key lookup with lazy load; a missing id gives the type's default value.
	/// </summary>
	public deblockingData GetdeblockingData(int id)
	{
		if (!IsReaddeblockingData)
			ReaddeblockingData();
		if (m_deblockingData.ContainsKey(id))
			return m_deblockingData[id];
		return default(deblockingData);
	}
	/// <summary>
	/// Returns the live effect dictionary, loading it first on the first call.
	/// </summary>
	public Dictionary<int, effect_resourceData> Geteffect_resourceDic()
	{
		if (!IsReadeffect_resourceData)
			Readeffect_resourceData();
		return m_effect_resourceData;
	}
	
	/// <summary>
	/// Row-key lookup with lazy load; a missing id gives the type's default value.
	/// </summary>
	public effect_resourceData Geteffect_resourceData(int id)
	{
		if (!IsReadeffect_resourceData)
			Readeffect_resourceData();
		if (m_effect_resourceData.ContainsKey(id))
			return m_effect_resourceData[id];
		return default(effect_resourceData);
	}
	/// <summary>
	/// Returns the live dictionary, loading it first on the first call.
	/// </summary>
	public Dictionary<int, electricize_achieveData> Getelectricize_achieveDic()
	{
		if (!IsReadelectricize_achieveData)
			Readelectricize_achieveData();
		return m_electricize_achieveData;
	}
	
	/// <summary>
	/// Row-key lookup with lazy load; a missing id gives the type's default value.
	/// </summary>
	public electricize_achieveData Getelectricize_achieveData(int id)
	{
		if (!IsReadelectricize_achieveData)
			Readelectricize_achieveData();
		if (m_electricize_achieveData.ContainsKey(id))
			return m_electricize_achieveData[id];
		return default(electricize_achieveData);
	}
	/// <summary>
	/// Returns the live dictionary, loading it first on the first call.
	/// </summary>
	public Dictionary<int, electricize_remindData> Getelectricize_remindDic()
	{
		if (!IsReadelectricize_remindData)
			Readelectricize_remindData();
		return m_electricize_remindData;
	}
	
	/// <summary>
	/// Row-key lookup with lazy load; a missing id gives the type's default value.
	/// </summary>
	public electricize_remindData Getelectricize_remindData(int id)
	{
		if (!IsReadelectricize_remindData)
			Readelectricize_remindData();
		if (m_electricize_remindData.ContainsKey(id))
			return m_electricize_remindData[id];
		return default(electricize_remindData);
	}
	/// <summary>
	/// Returns the live everyday dictionary, loading it first on the first call.
	/// </summary>
	public Dictionary<int, everydayData> GeteverydayDic()
	{
		if (!IsReadeverydayData)
			ReadeverydayData();
		return m_everydayData;
	}
	
	/// <summary>
	/// Row-key lookup with lazy load; a missing id gives the type's default value.
	/// </summary>
	public everydayData GeteverydayData(int id)
	{
		if (!IsReadeverydayData)
			ReadeverydayData();
		if (m_everydayData.ContainsKey(id))
			return m_everydayData[id];
		return default(everydayData);
	}
	/// <summary>
	/// Returns the live dictionary, loading it first on the first call.
	/// </summary>
	public Dictionary<int, function_dispark_typeData> Getfunction_dispark_typeDic()
	{
		if (!IsReadfunction_dispark_typeData)
			Readfunction_dispark_typeData();
		return m_function_dispark_typeData;
	}
	
	/// <summary>
	/// Row-key lookup with lazy load; a missing id gives the type's default value.
	/// </summary>
	public function_dispark_typeData Getfunction_dispark_typeData(int id)
	{
		if (!IsReadfunction_dispark_typeData)
			Readfunction_dispark_typeData();
		if (m_function_dispark_typeData.ContainsKey(id))
			return m_function_dispark_typeData[id];
		return default(function_dispark_typeData);
	}
	/// <summary>
	/// Returns the live dictionary, loading it first on the first call.
	/// </summary>
	public Dictionary<int, function_logic_relationData> Getfunction_logic_relationDic()
	{
		if (!IsReadfunction_logic_relationData)
			Readfunction_logic_relationData();
		return m_function_logic_relationData;
	}
	
	/// <summary>
	/// Row-key lookup with lazy load; a missing id gives the type's default value.
	/// </summary>
	public function_logic_relationData Getfunction_logic_relationData(int id)
	{
		if (!IsReadfunction_logic_relationData)
			Readfunction_logic_relationData();
		if (m_function_logic_relationData.ContainsKey(id))
			return m_function_logic_relationData[id];
		return default(function_logic_relationData);
	}
	/// <summary>
	/// Returns the live dictionary, loading it first on the first call.
	/// </summary>
	public Dictionary<int, grow_up_functionData> Getgrow_up_functionDic()
	{
		if (!IsReadgrow_up_functionData)
			Readgrow_up_functionData();
		return m_grow_up_functionData;
	}
	
	/// <summary>
	/// The id here is the row key, since this record type has no id field of its own.
	/// </summary>
	public grow_up_functionData Getgrow_up_functionData(int id)
	{
		if (!IsReadgrow_up_functionData)
			Readgrow_up_functionData();
		if (m_grow_up_functionData.ContainsKey(id))
			return m_grow_up_functionData[id];
		return default(grow_up_functionData);
	}
	/// <summary>
	/// Returns the live dictionary, loading it first on the first call.
	/// </summary>
	public Dictionary<int, hidden_actionData> Gethidden_actionDic()
	{
		if (!IsReadhidden_actionData)
			Readhidden_actionData();
		return m_hidden_actionData;
	}
	
	/// <summary>
	/// Row-key lookup with lazy load; a missing id gives the type's default value.
	/// </summary>
	public hidden_actionData Gethidden_actionData(int id)
	{
		if (!IsReadhidden_actionData)
			Readhidden_actionData();
		if (m_hidden_actionData.ContainsKey(id))
			return m_hidden_actionData[id];
		return default(hidden_actionData);
	}
	/// <summary>
	/// Returns the live hint dictionary, loading it first on the first call.
	/// </summary>
	public Dictionary<int, hintData> GethintDic()
	{
		if (!IsReadhintData)
			ReadhintData();
		return m_hintData;
	}
	
	/// <summary>
	/// Row-key lookup with lazy load; a missing id gives the type's default value.
	/// </summary>
	public hintData GethintData(int id)
	{
		if (!IsReadhintData)
			ReadhintData();
		if (m_hintData.ContainsKey(id))
			return m_hintData[id];
		return default(hintData);
	}
	/// <summary>
	/// Returns the live dictionary, loading it first on the first call.
	/// </summary>
	public Dictionary<int, level_upData> Getlevel_upDic()
	{
		if (!IsReadlevel_upData)
			Readlevel_upData();
		return m_level_upData;
	}
	
	/// <summary>
	/// Row-key lookup with lazy load; a missing id gives the type's default value.
	/// </summary>
	public level_upData Getlevel_upData(int id)
	{
		if (!IsReadlevel_upData)
			Readlevel_upData();
		if (m_level_upData.ContainsKey(id))
			return m_level_upData[id];
		return default(level_upData);
	}
	/// <summary>
	/// Returns the live dictionary, loading it first on the first call.
	/// </summary>
	public Dictionary<int, link_upData> Getlink_upDic()
	{
		if (!IsReadlink_upData)
			Readlink_upData();
		return m_link_upData;
	}
	
	/// <summary>
	/// Row-key lookup with lazy load; a missing id gives the type's default value.
	/// </summary>
	public link_upData Getlink_upData(int id)
	{
		if (!IsReadlink_upData)
			Readlink_upData();
		if (m_link_upData.ContainsKey(id))
			return m_link_upData[id];
		return default(link_upData);
	}
	/// <summary>
	/// Returns the live dictionary, loading it first on the first call.
	/// </summary>
	public Dictionary<int, memfreeData> GetmemfreeDic()
	{
		if (!IsReadmemfreeData)
			ReadmemfreeData();
		return m_memfreeData;
	}
	
	/// <summary>
	/// Row-key lookup with lazy load; a missing id gives the type's default value.
	/// </summary>
	public memfreeData GetmemfreeData(int id)
	{
		if (!IsReadmemfreeData)
			ReadmemfreeData();
		if (m_memfreeData.ContainsKey(id))
			return m_memfreeData[id];
		return default(memfreeData);
	}
	/// <summary>
	/// Returns the live dictionary, loading it first on the first call.
	/// </summary>
	public Dictionary<int, model_clothesData> Getmodel_clothesDic()
	{
		if (!IsReadmodel_clothesData)
			Readmodel_clothesData();
		return m_model_clothesData;
	}
	
	/// <summary>
	/// Row-key lookup with lazy load; a missing id gives the type's default value.
	/// </summary>
	public model_clothesData Getmodel_clothesData(int id)
	{
		if (!IsReadmodel_clothesData)
			Readmodel_clothesData();
		if (m_model_clothesData.ContainsKey(id))
			return m_model_clothesData[id];
		return default(model_clothesData);
	}
	/// <summary>
	/// Returns the live dictionary, loading it first on the first call.
	/// </summary>
	public Dictionary<int, morph_configData> Getmorph_configDic()
	{
		if (!IsReadmorph_configData)
			Readmorph_configData();
		return m_morph_configData;
	}
	
	/// <summary>
	/// Row-key lookup with lazy load; a missing id gives the type's default value.
	/// </summary>
	public morph_configData Getmorph_configData(int id)
	{
		if (!IsReadmorph_configData)
			Readmorph_configData();
		if (m_morph_configData.ContainsKey(id))
			return m_morph_configData[id];
		return default(morph_configData);
	}
	/// <summary>
	/// Returns the live dictionary, loading it first on the first call.
	/// </summary>
	public Dictionary<int, motion_resourceData> Getmotion_resourceDic()
	{
		if (!IsReadmotion_resourceData)
			Readmotion_resourceData();
		return m_motion_resourceData;
	}
	
	/// <summary>
	/// Row-key lookup with lazy load; a missing id gives the type's default value.
	/// </summary>
	public motion_resourceData Getmotion_resourceData(int id)
	{
		if (!IsReadmotion_resourceData)
			Readmotion_resourceData();
		if (m_motion_resourceData.ContainsKey(id))
			return m_motion_resourceData[id];
		return default(motion_resourceData);
	}
	/// <summary>
	/// Returns the live music dictionary, loading it first on the first call.
	/// </summary>
	public Dictionary<int, musicData> GetmusicDic()
	{
		if (!IsReadmusicData)
			ReadmusicData();
		return m_musicData;
	}
	
	/// <summary>
	/// Row-key lookup with lazy load; a missing id gives the type's default value.
	/// </summary>
	public musicData GetmusicData(int id)
	{
		if (!IsReadmusicData)
			ReadmusicData();
		if (m_musicData.ContainsKey(id))
			return m_musicData[id];
		return default(musicData);
	}
	/// <summary>
	/// Returns the live dictionary, loading it first on the first call.
	/// </summary>
	public Dictionary<int, pakeData> GetpakeDic()
	{
		if (!IsReadpakeData)
			ReadpakeData();
		return m_pakeData;
	}
	
	/// <summary>
	/// Row-key lookup with lazy load; a missing id gives the type's default value.
	/// </summary>
	public pakeData GetpakeData(int id)
	{
		if (!IsReadpakeData)
			ReadpakeData();
		if (m_pakeData.ContainsKey(id))
			return m_pakeData[id];
		return default(pakeData);
	}
	/// <summary>
	/// Returns the live dictionary, loading it first on the first call.
	/// </summary>
	public Dictionary<int, popup_describeData> Getpopup_describeDic()
	{
		if (!IsReadpopup_describeData)
			Readpopup_describeData();
		return m_popup_describeData;
	}
	
	/// <summary>
	/// Row-key lookup with lazy load; a missing id gives the type's default value.
	/// </summary>
	public popup_describeData Getpopup_describeData(int id)
	{
		if (!IsReadpopup_describeData)
			Readpopup_describeData();
		if (m_popup_describeData.ContainsKey(id))
			return m_popup_describeData[id];
		return default(popup_describeData);
	}
	/// <summary>
	/// Returns the live relation dictionary, loading it first on the first call.
	/// </summary>
	public Dictionary<int, relationData> GetrelationDic()
	{
		if (!IsReadrelationData)
			ReadrelationData();
		return m_relationData;
	}
	
	/// <summary>
	/// Row-key lookup with lazy load; a missing id gives the type's default value.
	/// </summary>
	public relationData GetrelationData(int id)
	{
		if (!IsReadrelationData)
			ReadrelationData();
		if (m_relationData.ContainsKey(id))
			return m_relationData[id];
		return default(relationData);
	}
	/// <summary>
	/// Returns the live dictionary, loading it first on the first call.
	/// </summary>
	public Dictionary<int, role_dataData> Getrole_dataDic()
	{
		if (!IsReadrole_dataData)
			Readrole_dataData();
		return m_role_dataData;
	}
	
	/// <summary>
	/// Row-key lookup; the record's own key field is spelled Id, but the lookup uses the row key.
	/// </summary>
	public role_dataData Getrole_dataData(int id)
	{
		if (!IsReadrole_dataData)
			Readrole_dataData();
		if (m_role_dataData.ContainsKey(id))
			return m_role_dataData[id];
		return default(role_dataData);
	}
	/// <summary>
	/// Returns the live dictionary, loading it first on the first call.
	/// </summary>
	public Dictionary<int, scene_dataData> Getscene_dataDic()
	{
		if (!IsReadscene_dataData)
			Readscene_dataData();
		return m_scene_dataData;
	}
	
	/// <summary>
	/// Row-key lookup with lazy load; a missing id gives the type's default value.
	/// </summary>
	public scene_dataData Getscene_dataData(int id)
	{
		if (!IsReadscene_dataData)
			Readscene_dataData();
		if (m_scene_dataData.ContainsKey(id))
			return m_scene_dataData[id];
		return default(scene_dataData);
	}
	/// <summary>
	/// Returns the live dictionary, loading it first on the first call.
	/// </summary>
	public Dictionary<int, sound_resourceData> Getsound_resourceDic()
	{
		if (!IsReadsound_resourceData)
			Readsound_resourceData();
		return m_sound_resourceData;
	}
	
	/// <summary>
	/// Row-key lookup with lazy load; a missing id gives the type's default value.
	/// </summary>
	public sound_resourceData Getsound_resourceData(int id)
	{
		if (!IsReadsound_resourceData)
			Readsound_resourceData();
		if (m_sound_resourceData.ContainsKey(id))
			return m_sound_resourceData[id];
		return default(sound_resourceData);
	}
	/// <summary>
	/// Returns the live dictionary, loading it first on the first call.
	/// </summary>
	public Dictionary<int, speech_recognitionData> Getspeech_recognitionDic()
	{
		if (!IsReadspeech_recognitionData)
			Readspeech_recognitionData();
		return m_speech_recognitionData;
	}
	
	/// <summary>
	/// Row-key lookup with lazy load; a missing id gives the type's default value.
	/// </summary>
	public speech_recognitionData Getspeech_recognitionData(int id)
	{
		if (!IsReadspeech_recognitionData)
			Readspeech_recognitionData();
		if (m_speech_recognitionData.ContainsKey(id))
			return m_speech_recognitionData[id];
		return default(speech_recognitionData);
	}
	/// <summary>
	/// Returns the live touch dictionary, loading it first on the first call.
	/// </summary>
	public Dictionary<int, touchData> GettouchDic()
	{
		if (!IsReadtouchData)
			ReadtouchData();
		return m_touchData;
	}
	
	/// <summary>
	/// Row-key lookup with lazy load; a missing id gives the type's default value.
	/// </summary>
	public touchData GettouchData(int id)
	{
		if (!IsReadtouchData)
			ReadtouchData();
		if (m_touchData.ContainsKey(id))
			return m_touchData[id];
		return default(touchData);
	}
	/// <summary>
	/// Returns the live dictionary, loading it first on the first call.
	/// </summary>
	public Dictionary<int, voice_dialogueData> Getvoice_dialogueDic()
	{
		if (!IsReadvoice_dialogueData)
			Readvoice_dialogueData();
		return m_voice_dialogueData;
	}
	
	/// <summary>
	/// Row-key lookup with lazy load; a missing id gives the type's default value.
	/// </summary>
	public voice_dialogueData Getvoice_dialogueData(int id)
	{
		if (!IsReadvoice_dialogueData)
			Readvoice_dialogueData();
		if (m_voice_dialogueData.ContainsKey(id))
			return m_voice_dialogueData[id];
		return default(voice_dialogueData);
	}
	/// <summary>
	/// Returns the live dictionary, loading it first on the first call.
	/// </summary>
	public Dictionary<int, voice_unfoldData> Getvoice_unfoldDic()
	{
		if (!IsReadvoice_unfoldData)
			Readvoice_unfoldData();
		return m_voice_unfoldData;
	}
	
	/// <summary>
	/// Row-key lookup with lazy load; a missing id gives the type's default value.
	/// </summary>
	public voice_unfoldData Getvoice_unfoldData(int id)
	{
		if (!IsReadvoice_unfoldData)
			Readvoice_unfoldData();
		if (m_voice_unfoldData.ContainsKey(id))
			return m_voice_unfoldData[id];
		return default(voice_unfoldData);
	}
	/// <summary>
	/// Returns the live volume dictionary, loading it first on the first call.
	/// </summary>
	public Dictionary<int, volumeData> GetvolumeDic()
	{
		if (!IsReadvolumeData)
			ReadvolumeData();
		return m_volumeData;
	}
	
	/// <summary>
	/// Row-key lookup with lazy load; a missing id gives the type's default value.
	/// </summary>
	public volumeData GetvolumeData(int id)
	{
		if (!IsReadvolumeData)
			ReadvolumeData();
		if (m_volumeData.ContainsKey(id))
			return m_volumeData[id];
		return default(volumeData);
	}
	//************************自动生成End************************
	private void LoadCounting()
	{
		// Reached at most once per table, because each reader runs its body only once; a table
		// with zero rows never gets here.
		Counting++;
		// Exact equality, so the event is raised when the 42nd table reports. With every table
		// read once, the tally cannot pass 42 and come back.
		if (Counting == AllCounting) {
			// The null check skips the call when no handler is attached; the tally stays at 42
			// either way.
			if (LoadExcelEnd != null)
				LoadExcelEnd();
		}
	}
}

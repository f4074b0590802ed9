/*
 * The player's saved profile: gold, cash, score, selected car and user, lifetime stats, and the
 * owned car and user indexes. GetData flattens everything into string values under fixed keys, and
 * SetData reads the same keys back. Init resets every field. Price and ownership rules make index
 * 0 always owned and treat cars 6 and 9 as in-app purchases.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameDataManagement : InfoManagement
{
	/// <summary>
	/// Gold, cash and score are clamped to zero or more by their setters.
	/// </summary>
	private long					m_gold		= 0;
	private long					m_cash		= 0;
	private	long					m_score		= 0;

	// 차 인덱스
	public	int						carIndex	= 0; // precar.xml 중 하나

	// 유저 인덱스
	public	int						userIndex	= 0; // user.xml 중 하나

	// 게임 누적 정보
	public	long					kill_monster = 0;
	public	long					collect_gold = 0;
	public	long					kill_car = 0;

	/// <summary>
	/// Index 0 is owned without an entry; cars 6 and 9 are checked through InappMgr, not this list.
	/// </summary>
	private List<int>				carList		= new List<int>();
	private	List<int>				userList	= new List<int>();

	public GameDataManagement()
		:base("gamedata")
	{

	}

	public string GetNeeInapp_car(int _index)
	{

		// Only cars 6 and 9 have an in-app price; every other index gets an empty string.
		if(6 == _index)
		{
			return InappMgr.Instance.GetCost(1);
		}
		else if(9 == _index)
		{
			return InappMgr.Instance.GetCost(2);
		}

		
		return string.Empty;

	}

	public long GetNeedGold_car(int _index)
	{
		if(6 == _index)
		{
			// MaxValue stands for "not buyable with gold" for the in-app cars.
			return long.MaxValue;
		}
		else if(9 == _index)
		{
			return long.MaxValue;
		}
		// Costs rise by 2000 per index: index 1 costs 1000 and index 3 costs 5000.
		return (1000 + (_index - 1)*2000);
	}

	public long GetNeedGold_user(int _index)
	{
		// Index 2 costs 6000 and index 3 costs 9000.
		return 3000 + (_index - 1)*3000;
	}


	public bool IsGold_2(int _index)
	{
		return (9 == _index);
	}

	public bool IsTurboTimeAdd(int _index)
	{
		return (6 == _index);
	}

	// 캐릭터 보유 여부 
	public bool IsHaveCar(int _index)
	{
		if(0 == _index)
		{
			return true;
		}

		if(6 == _index)
		{
			return InappMgr.Instance.IsHave(1);
		}
		else if(9 == _index)
		{
			return InappMgr.Instance.IsHave(2);
		}
		return carList.Contains(_index);
	}
	
	// 캐릭터 보유 수량
	public int GetCarCount()
	{
		// The +1 counts the always-owned index 0, which carList does not hold.
		return carList.Count + 1;
	}
	
	// 유저 보유 수량
	public int GetUserCount()
	{
		return userList.Count + 1;
    }

	public	void SetHaveCar(int _index)
	{
		// Duplicates are skipped, so the saved count equals the number of distinct indexes.
		if(carList.Contains(_index))
			return;
		carList.Add(_index);
	}

	public bool IsHaveUser(int _index)
	{
		if(0 == _index)
		{
			return true;
		}
		return userList.Contains(_index);
	}

	public void SetHaveUser(int _index)
	{
		if(userList.Contains(_index))
			return;
		userList.Add(_index);
	}

	/// <summary>
	/// Lists are stored as a count key plus one indexed key per entry; SetData reads them back in
	/// the same form.
	/// </summary>
	public override Dictionary<string, object> GetData()
	{
		// Clearing first lets GetData run more than once without Add hitting keys from the
		// previous call.
		m_jsonData.Clear();

		m_jsonData.Add("version", version);
		m_jsonData.Add("gold", getGold.ToString());
		m_jsonData.Add("cash", getCash.ToString());
		m_jsonData.Add("score", getScore.ToString());
		
		m_jsonData.Add("carIndex", carIndex.ToString());
		m_jsonData.Add("userIndex", userIndex.ToString());

		m_jsonData.Add("kill_monster", kill_monster.ToString());
		m_jsonData.Add("collect_gold", collect_gold.ToString());
		m_jsonData.Add("kill_car", kill_car.ToString());

		// Example: cars {3, 5} are saved as c_c "2", c_0 "3" and c_1 "5".
		m_jsonData.Add("c_c", carList.Count.ToString());
		for(int i = 0; i < carList.Count; i++)
		{
			m_jsonData.Add(string.Format("c_{0}",i), carList[i].ToString());
		}

		m_jsonData.Add("u_c", userList.Count.ToString());
		for(int i = 0; i < userList.Count; i++)
		{
			m_jsonData.Add(string.Format("u_{0}",i), userList[i].ToString());
		}
		
		return m_jsonData;
	}
		
	public override void SetData(Dictionary<string, object> _data)
	{
		// A null dictionary leaves the current values in place.
		if(null == _data)
		{
			//  신규 유저
			return;
		}

		SetGold						(Converter.Get<long>	(_data, "gold", 0));
		SetCash						(Converter.Get<long>	(_data, "cash", 0));
		SetScore					(Converter.Get<long>	(_data, "score", 0));
		carIndex					= Converter.Get<int>(_data, "carIndex", 0);
		userIndex					= Converter.Get<int>(_data, "userIndex", 0);
		kill_monster				= Converter.Get<long>(_data, "kill_monster", 0);
		collect_gold				= Converter.Get<long>(_data, "collect_gold", 0);
		kill_car					= Converter.Get<long>(_data, "kill_car", 0);

		// Lists are cleared so loading replaces the owned items instead of appending to them.
		carList.Clear();
		// A missing count key reads as 0 and gives an empty list.
		int count = Converter.Get<int>(_data, "c_c", 0);
		for(int i = 0; i < count; i++)
		{
			carList.Add(Converter.Get<int>(_data, string.Format("c_{0}",i), 0));
		}
		
		userList.Clear();
		count = Converter.Get<int>(_data, "u_c", 0);
		for(int i = 0; i < count; i++)
		{
			userList.Add(Converter.Get<int>(_data, string.Format("u_{0}",i), 0));
		}
	}



	// 차량 보유 수량
	public int GetHaveCar()
	{
		return carList.Count;
	}
	
	// 유저 보유 수량
	public int GetHaveUser()
	{
		return userList.Count;
	}
	
	public override void Init ()
	{
		base.Init ();

		SetGold(0);
		SetCash(0);
		SetScore(0);
		carIndex = 0;
		userIndex = 0;
		kill_monster = 0;
		collect_gold = 0;
		kill_car = 0;
		carList.Clear();
		userList.Clear();
	}

	public long getGold	{get{return m_gold;}}
	public void SetGold(long _gold)
	{
		m_gold = _gold;
		// Example: 300 gold with AddGold(-500) ends at 0, not -200.
		if(m_gold < 0)
		{
			m_gold = 0;
		}
	}

	public void AddGold(long _gold)
	{
		SetGold(m_gold + _gold);
	}

	public long getScore {get{return m_score;}}
	public void SetScore(long _value)
	{
		m_score	= _value;
		if(m_score < 0)	m_score = 0;
	}
	public void AddScore( long _value )
	{
		SetScore(m_score + _value);
	}

	public long getCash {get{return m_cash;}}
	public void SetCash(long _value)
	{
		m_cash = _value;
		if(m_cash < 0)	m_cash = 0;
	}
	public void AddCash(long _value )
	{
		SetCash(m_cash + _value);
	}

	public void Update()
	{

	}
}

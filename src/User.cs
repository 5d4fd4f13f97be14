/*
 * Keeps every known Discord user in the static users list, which the bot reads and changes, and
 * mirrors it to a LiteDB collection named in config. FindOrCreate looks a user up by Discord id
 * and on a miss adds a new record to the list and inserts it into the database. Load replaces the
 * list from the database, and Save writes each record back by updating or inserting it.
 */
using Discord;
using LiteDB;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LeagueBotDiscord
{
	public class User
	{
		[BsonId]
		public Guid id { get; set; }
		public Team team { get; set; }
		public List<Team> invite = new List<Team>();
		public ulong userId { get; set; }
		public static List<User> users = new List<User>();

		public User() { }

		public static User FindUser(ulong id)
		{
			// Linear search, so each lookup is one pass over all users.
			for (int i = 0; i < users.Count; i++)
			{
				if (id == users[i].userId)
					return users[i];
			}
			return null;
		}
		public static User Find(Guid dbId)
		{
			using (var db = new LiteDatabase(Config.FindString("LeagueDB")))
			{
				return db.GetCollection<User>(Config.FindString("UserCol")).FindById(dbId);
			}
		}
		public static User FindOrCreate(ulong id)
		{
			var user = FindUser(id);
			if (user == null)
			{
				user = new User() { userId = id };
				users.Add(user);
				user.AddToDB();
			}
			return user;
		}
		public static User FindOrCreate(IUser user)
		{
			return FindOrCreate(user.Id);
		}
		public static void Load()
		{
			using (var db = new LiteDatabase(Config.FindString("LeagueDB")))
			{
				users = db.GetCollection<User>(Config.FindString("UserCol")).FindAll().ToList();
			}
			// Each user's document holds its own copy of the team, so the members of one team, told
			// by its owner, are given one shared Team object again.
			foreach (var user in users.Where(user => user.team != null))
				user.team = users.First(other => other.team != null && other.team.owner == user.team.owner).team;

		}
		private void AddToDB()
		{
			using (var db = new LiteDatabase(Config.FindString("LeagueDB")))
			{
				db.GetCollection<User>(Config.FindString("UserCol")).Insert(this);
			}
		}
		private void SaveToCol(ILiteCollection<User> col)
		{
			// Update returns false when no document has this id; the id returned by Insert is then
			// kept so that later saves update the document.
			if (!col.Update(this))
			{
				//dose not exsist in db
				id = col.Insert(this);
			}
		}
		public static void Save()
		{
			using (var db = new LiteDatabase(Config.FindString("LeagueDB")))
			{
				var col = db.GetCollection<User>(Config.FindString("UserCol"));
				for (int i = 0; i < users.Count; i++)
				{
					users[i].SaveToCol(col);
				}
			}
		}
	}
}

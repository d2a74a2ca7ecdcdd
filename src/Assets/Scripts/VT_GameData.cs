/*
 * Keeps one SQLite connection open for the life of the app. InitGD builds the database once by
 * running the whole GameData.sql script, and GetGameData runs a query and returns each row as a
 * Hashtable keyed by column name. OnDestroy closes the connection. InitGD must run before any
 * GetGameData call.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Microsoft.Data.Sqlite;
using UnityEngine;

// The game's tables: an in-memory SQLite database made from StreamingAssets/GameData.sql.
public class VT_GameData : MonoSingleton<VT_GameData>
{
    private SqliteConnection _Connection;

    protected override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(gameObject);
    }

    public void InitGD()
    {
        if (_Connection != null)
            return;

        // An in-memory database exists only while this connection is open, so closing it drops
        // every table.
        _Connection = new SqliteConnection("Data Source=:memory:");
        _Connection.Open();

        using (SqliteCommand command = _Connection.CreateCommand())
        {
            command.CommandText = File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "GameData.sql"));
            command.ExecuteNonQuery();
        }
    }

    public List<Hashtable> GetGameData(string query)
    {
        List<Hashtable> rows = new List<Hashtable>();

        using (SqliteCommand command = _Connection.CreateCommand())
        {
            command.CommandText = query;
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    Hashtable row = new Hashtable();
                    for (int i = 0; i < reader.FieldCount; i++)
                        row[reader.GetName(i)] = reader.GetValue(i);
                    rows.Add(row);
                }
            }
        }
        return rows;
    }

    protected override void OnDestroy()
    {
        if (_Connection != null)
        {
            _Connection.Dispose();
            _Connection = null;
        }
    }
}

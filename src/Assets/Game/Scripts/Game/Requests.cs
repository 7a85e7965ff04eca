/*
 * Routes game actions between peers. For each action, the server fills a broadcast buffer and
 * sends it to every peer, executing it locally as well, while a client wraps the same data in a
 * request buffer and sends it to the server. The NetworkReader overloads unpack such a request
 * buffer and call the matching overload, so a request received on the server takes the server
 * branch and is rebroadcast. Spawning and player creation are server-only.
 */
using UnityEngine;
using UnityEngine.Networking;

public abstract class Requests
{
    protected Requests() { }

    
    public static void sendMessage(NetworkReader message)
    {
        RequestMessageBuffer data = message.ReadMessage<RequestMessageBuffer>();
        sendMessage(data.message);
    }

    public static void sendMessage(string message)
    {
        if (NetworkManager.isServer())
        {
            MessageBuffer data = new MessageBuffer();
            data.message = message;
            data.sendToAllAndExecute();
        }
        else
        {
            RequestMessageBuffer data = new RequestMessageBuffer();
            data.message = message;
            data.sendToServer();
        }
    }

    /// <summary>
    /// connectionID identifies the sender of the request so the rebroadcast can tell the owner
    /// apart.
    /// </summary>
    public static void move(NetworkReader message, int connectionID)
    {
        RequestMoveBuffer data = message.ReadMessage<RequestMoveBuffer>();
        move(data.id, data.position, data.speed, data.rotation, connectionID);
    }

    public static void move(GameObject obj)
    {
        move(obj.GetComponent<SharedGameObject>().id, new Vector2(obj.transform.localPosition.x, obj.transform.localPosition.y), obj.GetComponent<Rigidbody2D>().velocity, obj.GetComponent<Rigidbody2D>().rotation);
    }
    private static void move(int id, Vector2 position, Vector2 speed, float rotation, int connectionID = -1)
    {
        MoveBuffer data = new MoveBuffer();
        data.id = id;
        data.position = position;
        data.speed = speed;
        data.rotation = rotation;

        if (NetworkManager.isServer())
        {
            data.sendToNonOwnerAndExecute(connectionID);
        }
        else
        {
            RequestMoveBuffer data2 = new RequestMoveBuffer();
            data2.id = id;
            data2.position = position;
            data2.speed = speed;
            data2.rotation = rotation;
            data2.sendToServer();

            // The client applies its own move locally right away, alongside the request sent to
            // the server.
            Actions.move(data, true);
        }
    }

    public static void EVA(NetworkReader message)
    {
        RequestEVABuffer data = message.ReadMessage<RequestEVABuffer>();
        EVA(data.id);
    }
    public static void EVA(int id)
    {
        if (NetworkManager.isServer())
        {
            EVABuffer data = new EVABuffer();
            data.id = id;
            data.sendToAllAndExecute();
        }
        else
        {
            RequestEVABuffer data = new RequestEVABuffer();
            data.id = id;
            data.sendToServer();
        }
    }

    /// <summary>
    /// Returns the new object's id, taken from the shared counter before incrementing it; for
    /// example, if nextID is 7, the object gets id 7 and nextID becomes 8. On a client it asserts
    /// and returns -1.
    /// </summary>
    public static int spawn(ObjectType type, int index, Vector2 position, float rotation, int parentSpaceShipID = -1)
    {
        if (NetworkManager.isServer())
        {
            SpawnBuffer data = new SpawnBuffer();
            data.type = type;
            data.index = index;
            data.position = position;
            data.rotation = rotation;
            data.id = SharedGameObject.nextID++;
            data.parentSpaceShipID = parentSpaceShipID;
            data.sendToAllAndExecute();
            return data.id;
        }
        else
        {
            Debug.Assert(false);
            return -1;
        }
    }

    public static void newPlayer(int characterID, int connectionID)
    {
        if (NetworkManager.isServer())
        {
            NewPlayerBuffer data = new NewPlayerBuffer();
            data.playerID = Player.nextID++;
            data.characterID = characterID;
            data.isSelf = false;

            // -1 stands for the server's own player: everyone else receives isSelf false, and only
            // the local copy runs with isSelf true.
            if (connectionID == -1)
            {
                data.sendToAll();

                data.isSelf = true;
                Actions.newPlayer(data);
            }
            else
            {
                // Other clients are sent the buffer with isSelf false first; the flag is flipped
                // only afterwards for the message to the new client.
                data.sendToNonNewAndExecute(connectionID);

                data.isSelf = true;
                data.sendToClient(connectionID);
            }
        }
        else
        {
            Debug.Assert(false);
        }
    }
}
